/*
 * Keeps an in-memory list of pictograms fetched from the server and turns requested ids into
 * display items that carry an image source. InitializePictogramAsync has to run before
 * GetPictogramFromID can find anything; until then the list is empty, so lookups with ids return
 * an empty collection.
 */
using MobilKredit.Symenex.Services;
using MobilKredit.Models;
using Ordering.Domain.Models;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MobilKredit.Services
{
    public class PictogramService
    {
        private readonly IOrderingProxy _orderingProxy;
        private readonly HttpClientCallerService _httpClientCallerService;
        /// <summary>
        /// Starts empty so that lookups made before initialization find no match instead of
        /// throwing; each initialization replaces the whole list.
        /// </summary>
        private Collection<PictogramItemDto> _pictograms;

        public PictogramService(IOrderingProxy orderingProxy, HttpClientCallerService httpClientCallerService)
        {
            _orderingProxy = orderingProxy;
            _httpClientCallerService = httpClientCallerService;

            _pictograms = new Collection<PictogramItemDto>();
        }

        public async Task InitializePictogramAsync(CancellationToken token)
        {
            _pictograms = await _httpClientCallerService.CallHttp(async () => await _orderingProxy.GetPictogramsAsync(token), nameof(InitializePictogramAsync));
        }

        /// <summary>
        /// The stream factory opens a new MemoryStream over the same bytes on each call, so the
        /// image can be loaded more than once.
        /// </summary>
        private ImageSource ByteToImage(byte[] byteImage) => ImageSource.FromStream(() => new MemoryStream(byteImage));

        /// <summary>
        /// Null or empty ids give null rather than an empty collection. Ids with no cached
        /// pictogram are dropped, and the result follows cache order, not request order. For
        /// example, ids [3, 1] against a cache of [1, 2, 3] give items 1 then 3, and a repeated id
        /// does not produce a duplicate item.
        /// </summary>
        public ObservableCollection<PictogramItem> GetPictogramFromID(IEnumerable<int> pictogramsID)
        {
            // Return null if no pictogram
            if (pictogramsID is null || !pictogramsID.Any())
            {
                return null;
            }

            // Check in _pictograms those with iD in pictogramsID
            IEnumerable<PictogramItemDto> pictograms = _pictograms.Where(x => pictogramsID.Contains(x.IdPictogramItem));

            // Map _pictogram to pictogramItem
            return new ObservableCollection<PictogramItem>(pictograms.Select(x => new PictogramItem(x.IdPictogramItem, x.Description, x.Pictogram, ByteToImage(x.Pictogram))).ToList());
        }
    }
}
