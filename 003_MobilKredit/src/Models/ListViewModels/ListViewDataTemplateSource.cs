/*
 * Row data for a templated list: a title and data value, plus an optional subtitle, previous
 * title, icon, image, Lottie animation, text colors and a tap command for each text. The
 * parameterless constructor sets a themed default look with every extra hidden. The three-argument
 * constructor sets only icon, title and data and leaves everything else at type defaults.
 * VisibleData shows the data only when Data holds something other than null or an empty string,
 * unless a caller forces a value.
 */
using System;
using MobilKredit.Theme;
using Prism.Commands;
using Xamarin.Forms;

namespace MobilKredit.Models.ListViewModels
{
    public class ListViewDataTemplateSource
    {
        /// <summary>
        /// Null means no override, so VisibleData is then derived from Data.
        /// </summary>
        private bool? _visibleData;

        public ListViewDataTemplateSource()
        {
            DataImage = null;
            ShowImage = ShowPrevTitle = ShowSubTitle = false;
            // All three text colors start as the theme's PrimaryTextColor1 from ThemeManager.
            TextColor = TextColorSubTitle = TextColorPrevTitle = ThemeManager.GetColor("PrimaryTextColor1");
            Command = CommandSubTitle = CommandPrevTitle = null;
            SubTitle = PrevTitle = string.Empty;
            LottieVisible = false;
            JsonAnimation = null;
        }
        public string JsonAnimation { get; set; }

        public bool LottieVisible { get; set; }

        /// <summary>
        /// Does not chain to the parameterless constructor, so colors stay default(Color) and
        /// SubTitle and PrevTitle stay null instead of empty.
        /// </summary>
        public ListViewDataTemplateSource(string iconizeIcon, string title, string data)
        {
            IconizeIcon = iconizeIcon;
            Title = title;
            Data = data;
        }

        public bool VisibleData
        {
            get
            {
                if (_visibleData is null)
                {
                    // Any non-string object counts as visible: Data = 0 gives true, while Data =
                    // "" or null gives false.
                    return Data is null || string.Empty.Equals(Data) ? false : true;
                }
                else
                {
                    return (bool)_visibleData;
                }
            }
            set
            {
                _visibleData = value;
            }
        }

        public bool ShowImage
        {
            get;
            set;
        }

        public bool ShowSubTitle
        {
            get;
            set;
        }

        public bool ShowPrevTitle
        {
            get;
            set;
        }
        
        public string IconizeIcon
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }

        public object Data
        {
            get;
            set;
        }

        public string SubTitle
        {
            get;
            set;
        }

        public string PrevTitle
        {
            get;
            set;
        }

        public ImageSource DataImage
        {
            get;
            set;
        }

        public Color TextColor
        {
            get;
            set;
        }

        public Color TextColorSubTitle
        {
            get;
            set;
        }

        public Color TextColorPrevTitle
        {
            get;
            set;
        }

        public DelegateCommand Command
        {
            get;
            set;
        }

        public DelegateCommand CommandSubTitle
        {
            get;
            set;
        }

        public DelegateCommand CommandPrevTitle
        {
            get;
            set;
        }
    }
}
