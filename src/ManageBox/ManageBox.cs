/*
 * Runs a Blazor admin page for boxes: it lists them in a Radzen grid and creates, edits and
 * deletes them through modal dialogs, each box carrying a list of cards with quantities. Cards are
 * picked by typing a name, which fills autocomplete suggestions (OnLoadData); choosing one looks
 * the card up (OnChangeSelectNewCard); an add-card dialog then appends it with a quantity to
 * NewListCard or CurrentListCard. Add and Edit turn that list into "id:quantity" text, send it
 * with the box to the box service, then reload the whole list. currentCard, search and
 * currentGamePlay are shared by both add-card dialogs, and currentGamePlay's slug decides whether
 * rush-duel or standard card services are queried. GetData, run on first render, fills
 * GamePlayList, which gameplay selection and the edit dialog look up.
 */
using InterfaceService.Services;
using Majorsoft.Blazor.Components.Modal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Radzen;
using Radzen.Blazor;
using ShareComponent.Shared;
using ShareLoading;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ManageBox
{
    public partial class ManageBox
    {
        [Inject]
        private IBoxService _boxService { get; set; }
        [Inject]
        private ICardService _cardService { get; set; }
        [Inject]
        private ICardSuggestionService _cardSuggestionService { get; set; }
        [Inject]
        private IGameplayService _gameplayService { get; set; }
        [Inject]
        private IUploadService _uploadService { get; set; }
        [Inject]
        private IAuthenticationStateProvider AuthenticationStateProvider { get; set; }
        [Inject]
        private IImageService _imageService { get; set; }
        [Inject]
        private ISlugService _slugService { get; set; }

        [Inject]
        NavigationManager NavigationManager { get; set; }
        [Inject]
        IJSRuntime JSRuntime { get; set; }

        #region Modal Parameters

        private double _overlayOpacity = 0.3;
        /// <summary>
        /// Overwritten on first render with the rounded browser screen width.
        /// </summary>
        private double _modalWidth = 800;
        private bool _modalCloseOnClick = true;
        private bool _modalCloseOnEsc = true;
        private bool _modalFocus = true;
        private bool _modalAnimate = false;
        private bool _modalCentered = true;
        private bool _modalShowClose = true;



        #endregion
        /// <summary>
        /// Replaced with a new Search each time an add-card dialog opens, so an earlier query is
        /// not shown again.
        /// </summary>
        public Search search = new Search();
        public Box currentItem = new Box();
        public GameplayType currentGamePlay = new GameplayType();
        public Card currentCard = new Card();
        /// <summary>
        /// Cards of the box being edited or deleted, each carrying that box's quantity.
        /// </summary>
        public List<Card> CurrentListCard = new List<Card>();
        /// <summary>
        /// Cards gathered for a box not yet created.
        /// </summary>
        public List<Card> NewListCard = new List<Card>();
        /// <summary>
        /// Card names of CurrentListCard, one per line, rebuilt by GetCardNameCopy.
        /// </summary>
        public string CopyCardName;
        /// <summary>
        /// Quantities typed in the two add-card dialogs; both are reset to 0 when their dialog
        /// opens or closes.
        /// </summary>
        public int NewListCardQuantity = 0;
        public int CurrentListCardQuantity = 0;
        public List<int> NewListCardQuantityList = new List<int>();
        public List<int> CurrentListCardQuantityList = new List<int>();
        public AuthenticationState authentication;

        public Box newItem = new Box();
        public List<Box> itemList = new List<Box>();
        public List<GameplayType> GamePlayList = new List<GameplayType>();
        public List<CardSuggestion> suggestion = new List<CardSuggestion>();
        public List<BoxType> BoxTypeList = new List<BoxType>();

        private ModalDialog _dialog;
        private ModalDialog _dialogEdit;
        private ModalDialog _dialogDelete;
        private ModalDialog _dialogAddCardToNewBox;
        private ModalDialog _dialogAddCardToCurrentBox;
        RadzenDataGrid<Box> grid;
        /// <summary>
        /// Byte limit passed to OpenReadStream; reading a larger file throws.
        /// </summary>
        private int maxFileSize = 3456000;
        /// <summary>
        /// IsLoading and IsAdding are raised while a save runs; IsLoadingData stays true until
        /// GetData has fetched the lists.
        /// </summary>
        public bool IsLoading = false;
        public bool IsLoadingData = true;
        public bool IsAdding = false;

        /// <summary>
        /// Works from value.ToString(), so a boxed int or a numeric string both select a gameplay.
        /// An id not in GamePlayList, for example "3" with no type 3, falls back to an empty
        /// GameplayType, so later Slug checks see null and use the standard card services.
        /// </summary>
        public void OnSelectGameplay(object value)
        {
            if (value != null)
            {
                if (int.TryParse(value.ToString(), out int gameplayTypeId))
                {
                    currentGamePlay = GamePlayList.Find(c => c.Id == gameplayTypeId);
                    if (currentGamePlay is null)
                    {
                        currentGamePlay = new GameplayType();
                    }
                }
            }
        }

        /// <summary>
        /// Starts the create dialog with an empty box and no cards; OpenDialog below keeps the
        /// gathered cards.
        /// </summary>
        public async Task OpenNewBoxDialog()
        {
            newItem = new Box();
            NewListCard = new List<Card>();
            await _dialog.Open();
        }

        /// <summary>
        /// Clears the previous pick, quantity and query so the dialog opens empty.
        /// </summary>
        public async Task AddNewCardToNewBoxDialog()
        {
            currentCard = new Card();
            NewListCardQuantity = 0;
            search = new Search();
            await _dialogAddCardToNewBox.Open();
        }

        public async Task AddNewCardToCurrentBoxDialog()
        {
            currentCard = new Card();
            CurrentListCardQuantity = 0;
            search = new Search();
            await _dialogAddCardToCurrentBox.Open();
        }

        public async Task CloseAddNewCardToNewBoxDialog()
        {
            currentCard = new Card();
            NewListCardQuantity = 0;
            await _dialogAddCardToNewBox.Close();
        }

        public async Task CloseAddNewCardToCurrentBoxDialog()
        {
            currentCard = new Card();
            CurrentListCardQuantity = 0;
            await _dialogAddCardToCurrentBox.Close();
        }
        /// <summary>
        /// The name is passed through NameUltilities.FixName before lookup. A rush-duel gameplay
        /// slug sends it to the rush-card service; any other gameplay, or none, uses the standard
        /// one. Blank input leaves currentCard unchanged. A failed lookup sets currentCard to null,
        /// and then the add methods do nothing.
        /// </summary>
        async Task OnChangeSelectNewCard(object value)
        {
            string cardName = value.ToString();
            if (!string.IsNullOrEmpty(cardName) && !string.IsNullOrWhiteSpace(cardName))
            {
                try
                {
                    if (currentGamePlay?.Slug?.Contains("rush-duel") == true)
                    {
                        currentCard = await _cardService.GetSingleRushCard(NameUltilities.FixName(cardName));
                    }
                    else
                    {
                        currentCard = await _cardService.GetSingleCard(NameUltilities.FixName(cardName));
                    }
                }
                catch (Exception)
                {
                    currentCard = null;
                }
            }
        }

        /// <summary>
        /// Stores the typed quantity on the card object itself and appends it to NewListCard.
        /// </summary>
        public async Task AddNewCardToNewBox()
        {
            if (currentCard != null)
            {
                // A card passes when its CardId or the quantity is nonzero; only when both are 0,
                // as with the fresh Card set on opening, is the page's AddCardEmpty script called
                // instead.
                if (currentCard.CardId != 0 || NewListCardQuantity != 0)
                {
                    currentCard.Quantity = NewListCardQuantity;
                    NewListCard.Add(currentCard);
                    await CloseAddNewCardToNewBoxDialog();
                }
                else
                {
                    await JSRuntime.InvokeVoidAsync("AddCardEmpty");
                }
            }
        }

        /// <summary>
        /// Matches id and quantity together, so with the same card listed as 12 x2 and 12 x3 only
        /// the entry clicked is removed; List.Find returns the first such entry.
        /// </summary>
        public async Task removeNewCardFromNewBox(int cardId, int count)
        {
            var card = NewListCard.Find(c => c.CardId == cardId && c.Quantity == count);
            NewListCard.Remove(card);
            StateHasChanged();
        }

        /// <summary>
        /// Same checks as AddNewCardToNewBox, but targets the box being edited and refreshes the
        /// copyable name list.
        /// </summary>
        public async Task AddNewCardToCurrentBox()
        {
            if (currentCard != null)
            {
                if (currentCard.CardId != 0 || CurrentListCardQuantity != 0)
                {
                    currentCard.Quantity = CurrentListCardQuantity;
                    CurrentListCard.Add(currentCard);
                    GetCardNameCopy();
                    await CloseAddNewCardToCurrentBoxDialog();
                }
                else
                {
                    await JSRuntime.InvokeVoidAsync("AddCardEmpty");
                }
            }
        }

        public async Task removeCurrentCardFromCurrentBox(int cardId, int count)
        {
            var card = CurrentListCard.Find(c => c.CardId == cardId && c.Quantity == count);
            CurrentListCard.Remove(card);
            GetCardNameCopy();
            StateHasChanged();
        }

        /// <summary>
        /// The one-tick delay and StateHasChanged let the page render before the card query runs.
        /// GetCardByBoxId's results are rearranged to follow currentItem.CardList, because Quantity
        /// is read by position: with CardList [7, 5] and Quantity [3, 1], card 7 gets 3 and card 5
        /// gets 1. The list is then sorted by ascending quantity for display.
        /// </summary>
        async Task OpenEditDialog(Box item)
        {
            await Task.Delay(1);
            this.StateHasChanged();
            CurrentListCard = new List<Card>();
            currentItem = item;
            currentGamePlay = GamePlayList.Find(c => c.Id == item.GameplayTypeId);
            var query = await _cardService.GetCardByBoxId(currentItem.Id);
            CurrentListCard = query.ToList();
            var tempCardList = new List<Card>();
            foreach (int cardId in currentItem.CardList)
            {
                var card = CurrentListCard.Find(c => c.CardId == cardId);
                tempCardList.Add(card);
            }
            CurrentListCard = tempCardList;

            int tempCount = 0;
            foreach (var card in CurrentListCard)
            {
                card.Quantity = currentItem.Quantity[tempCount];
                tempCount++;
            }
            CurrentListCard = CurrentListCard.OrderBy(c => c.Quantity).ToList();
            GetCardNameCopy();
            await _dialogEdit.Open();
        }

        /// <summary>
        /// Each name ends with CRLF, so ["A", "B"] gives "A\r\nB\r\n" and an empty list gives an
        /// empty string.
        /// </summary>
        public void GetCardNameCopy()
        {
            CopyCardName = string.Empty;
            foreach (var item in CurrentListCard)
            {
                CopyCardName += item.Name + "\r\n";
            }
        }

        /// <summary>
        /// Loads the box's cards and quantities the same way as OpenEditDialog, for display in the
        /// delete dialog; it does not change currentGamePlay or CopyCardName.
        /// </summary>
        async Task OpenDeleteDialog(Box item)
        {
            await Task.Delay(1);
            this.StateHasChanged();
            CurrentListCard = new List<Card>();
            currentItem = item;
            var query = await _cardService.GetCardByBoxId(currentItem.Id);
            CurrentListCard = query.ToList();
            var tempCardList = new List<Card>();
            foreach (int cardId in currentItem.CardList)
            {
                var card = CurrentListCard.Find(c => c.CardId == cardId);
                tempCardList.Add(card);
            }
            CurrentListCard = tempCardList;

            int tempCount = 0;
            foreach (var card in CurrentListCard)
            {
                card.Quantity = currentItem.Quantity[tempCount];
                tempCount++;
            }
            CurrentListCard = CurrentListCard.OrderBy(c => c.Quantity).ToList();
            await _dialogDelete.Open();
        }

        async Task OpenDialog()
        {
            newItem = new Box();
            await _dialog.Open();
        }


        /// <summary>
        /// Only closes the create dialog; saving is done by Add.
        /// </summary>
        async Task AcceptDialog()
        {
            await _dialog.Close();
        }

        async Task CancelDialog()
        {
            currentItem = new Box();
            await _dialog.Close();
        }


        async Task CancelEditDialog()
        {
            currentItem = new Box();

            await _dialogEdit.Close();
        }

        async Task CancelDeleteDialog()
        {
            currentItem = new Box();

            await _dialogDelete.Close();
        }

        /// <summary>
        /// Reads the whole chosen file into memory and stores its bytes and MIME type on the box
        /// being created; LoadFilesEdit does the same for the box being edited.
        /// </summary>
        async Task LoadFiles(InputFileChangeEventArgs e)
        {
            using var stream = new MemoryStream();

            using var fileStream = e.File.OpenReadStream(maxFileSize);
            await fileStream.CopyToAsync(stream);
            newItem.ImageData = stream.ToArray();
            newItem.ContentType = e.File.ContentType;
        }

        async Task LoadFilesEdit(InputFileChangeEventArgs e)
        {
            using var stream = new MemoryStream();
            using var fileStream = e.File.OpenReadStream(maxFileSize);
            await fileStream.CopyToAsync(stream);
            currentItem.ImageData = stream.ToArray();
            currentItem.ContentType = e.File.ContentType;
        }
        /// <summary>
        /// Each flag change is followed by a one-tick delay and StateHasChanged so the busy state
        /// is drawn before the awaited service calls. The card text keeps only non-null entries
        /// with a nonzero CardId: cards 12 x3 and 40 x1 give "12:3;40:1". An empty NewListCard
        /// calls BoxIsMissing without saving. Any exception calls SomethingWentWrong, and both
        /// flags are cleared after the try on every path.
        /// </summary>
        public async Task Add()
        {
            IsAdding = true;
            await Task.Delay(1);
            base.StateHasChanged();
            try
            {
                IsLoading = true;
                await Task.Delay(1);
                this.StateHasChanged();
                if (NewListCard.Any())
                {
                    newItem.CardListString = new List<string>();
                    var manageBox = new ManageBoxModel();
                    // The same filtered array supplies both the encoded text and
                    // manageBox.CardList, so the two describe the same cards.
                    var values = NewListCard.Where(c => c != null && c.CardId != 0).ToArray();
                    foreach (Card item in values)
                    {
                        newItem.CardListString.Add($"{item.CardId}:{item.Quantity}");
                    }
                    newItem.CardStringOnly = string.Join(';', newItem.CardListString);
                    newItem.CardListInt = newItem.CardList;
                    manageBox.Box = newItem;
                    manageBox.CardList = values.ToList();
                    await _boxService.AddBox(manageBox);
                    // The whole list is fetched again rather than patched, ordered highest Id
                    // first to match GetData.
                    itemList = await _boxService.GetAllBoxIncludeGameplayAndBoxType();
                    itemList = itemList.OrderByDescending(c => c.Id).ToList();
                    // grid is set only once the grid is rendered, i.e. once itemList had items, so
                    // the first box added to an empty list has no grid to reload yet.
                    if (grid != null)
                    {
                        await grid.Reload();
                    }
                    newItem = new Box();
                    await _dialog.Close();
                    await JSRuntime.InvokeVoidAsync("AddingSuccess");
                }
                else
                {
                    await JSRuntime.InvokeVoidAsync("BoxIsMissing");
                }
            }
            catch (Exception)
            {
                await JSRuntime.InvokeVoidAsync("SomethingWentWrong");
            }
            IsLoading = false;
            IsAdding = false;
            await Task.Delay(1);
            this.StateHasChanged();
        }

        /// <summary>
        /// Encodes every entry of CurrentListCard as "id:quantity" joined by ';', while
        /// manageBox.CardList holds only non-null entries with a nonzero CardId. On success the
        /// list is refetched, the grid reloaded and the dialog closed; any exception calls
        /// SomethingWentWrong. IsLoading is cleared after the try.
        /// </summary>
        public async Task Edit()
        {
            try
            {
                IsLoading = true;
                await Task.Delay(1);
                this.StateHasChanged();
                currentItem.CardListString = new List<string>();
                foreach (Card item in CurrentListCard)
                {
                    currentItem.CardListString.Add($"{item.CardId}:{item.Quantity}");
                }
                currentItem.CardStringOnly = string.Join(';', currentItem.CardListString);
                currentItem.CardListInt = currentItem.CardList;
                var manageBox = new ManageBoxModel();
                manageBox.Box = currentItem;
                manageBox.CardList = CurrentListCard.Where(c => c != null && c.CardId != 0).ToList();
                await _boxService.EditBox(manageBox);
                itemList = await _boxService.GetAllBoxIncludeGameplayAndBoxType();
                itemList = itemList.OrderByDescending(c => c.Id).ToList();
                await grid.Reload();
                currentItem = new Box();

                await _dialogEdit.Close();
                await JSRuntime.InvokeVoidAsync("AddingSuccess");

            }
            catch (Exception)
            {
                await JSRuntime.InvokeVoidAsync("SomethingWentWrong");
            }
            IsLoading = false;
        }

        /// <summary>
        /// Deletes the box that OpenDeleteDialog placed in currentItem, then refetches the list
        /// with the highest Id first and reports through the AddingSuccess script.
        /// </summary>
        async Task Delete()
        {
            await _boxService.DeleteBox(currentItem);
            itemList = await _boxService.GetAllBoxIncludeGameplayAndBoxType();
            itemList = itemList.OrderByDescending(c => c.Id).ToList();
            await grid.Reload();
            currentItem = new Box();

            await _dialogDelete.Close();
            await JSRuntime.InvokeVoidAsync("AddingSuccess");
            IsLoading = false;
        }

        /// <summary>
        /// Feeds the card-name autocomplete: non-blank filter text is searched in rush-duel or
        /// standard suggestions according to currentGamePlay's slug. A blank filter keeps the
        /// previous suggestions. InvokeAsync(StateHasChanged) re-renders so the new suggestions
        /// appear.
        /// </summary>
        async Task OnLoadData(LoadDataArgs args)
        {
            if (!string.IsNullOrWhiteSpace(args.Filter) && !string.IsNullOrEmpty(args.Filter))
            {
                if (currentGamePlay?.Slug?.Contains("rush-duel") == true)
                {
                    suggestion = await _cardSuggestionService.SearchRushCardSuggestion(args.Filter);
                }
                else
                {
                    suggestion = await _cardSuggestionService.SearchCardSuggestion(args.Filter);
                }
                await InvokeAsync(StateHasChanged);
            }
        }

        protected override void OnInitialized()
        {

        }
        /// <summary>
        /// Fetches boxes, highest Id first, then gameplay types and box types, one after another.
        /// </summary>
        public async Task GetData()
        {
            await Task.Delay(1);
            IsLoadingData = true;
            this.StateHasChanged();
            itemList = await _boxService.GetAllBoxIncludeGameplayAndBoxType();
            itemList = itemList.OrderByDescending(c => c.Id).ToList();
            GamePlayList = await _gameplayService.GetAllGamePlay();
            BoxTypeList = await _boxService.GetAllBoxType();
            IsLoadingData = false;
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Awaited, so IsLoadingData is cleared and the page re-rendered below only once the
                // data is in, whichever of the two GetData calls ends last.
                await GetData();
                IsLoadingData = false;
                // GetScreenWidth is a page script; its result, rounded to whole units, becomes the
                // modal width.
                double width = await JSRuntime.InvokeAsync<double>("GetScreenWidth");
                _modalWidth = Math.Round(width, 0);
                this.StateHasChanged();

                // activateScrollNav is called only after the first render, once the page's
                // elements exist.
                await JSRuntime.InvokeVoidAsync("activateScrollNav");
            }
        }
    }
}
