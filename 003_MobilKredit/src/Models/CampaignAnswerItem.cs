/*
 * Bindable answer option for a campaign question. Text and IdCampaignAnswerItem are plain
 * properties, while SelectCommand, FontFamily and Icon go through SetProperty, so a bound view is
 * notified when they change.
 */
using Symenex.Common.Utils;
using Ordering.Domain.Models;
using Prism.Commands;
using Prism.Mvvm;

namespace MobilKredit.Models
{
    public class CampaignAnswerItem : BindableBase, ICampaignAnswerItemDto
    {
        private string _fontFamily;
        private string _icon;

        /// <summary>
        /// Both constructors set FontFamily to FontAwesomeIcons.FontFamilySolid; Icon stays null
        /// until it is assigned.
        /// </summary>
        public CampaignAnswerItem()
        {
            FontFamily = FontAwesomeIcons.FontFamilySolid;
        }
        public CampaignAnswerItem(
            int idCampaignAnswerItem,
            string text)
        {
            IdCampaignAnswerItem = idCampaignAnswerItem;
            Text = text;
            FontFamily = FontAwesomeIcons.FontFamilySolid;
        }

        /// <inheritdoc />
        public int IdCampaignAnswerItem { get; set; }

        /// <inheritdoc />
        public string Text { get; set; }
        /// <summary>
        /// Null until a caller assigns a command; the getter returns the field as is.
        /// </summary>
        private Prism.Commands.DelegateCommand<object> _selectCommand;

        public Prism.Commands.DelegateCommand<object> SelectCommand
        {
            get { return _selectCommand; }
            set => SetProperty(ref _selectCommand, value);
        }

        public string FontFamily
        {
            get => _fontFamily;
            set => SetProperty(ref _fontFamily, value);
        }

        public string Icon { get => _icon; set => SetProperty(ref _icon, value); }
    }
}
