/*
 * Drives the list of generated images. It loads every image from DataService into an observable
 * collection and replaces or removes single items on the UpdateImages and DeleteImages messages.
 * Construction also starts an endless loop that polls images still processing and hands each one
 * to GenerationImageService. Navigation must be assigned before an image is selected or deleted,
 * because both push or pop pages through it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using ArtImageGenerator.Models;
using ArtImageGenerator.Services;
using ArtImageGenerator.Views;
using Xamarin.Forms;

namespace ArtImageGenerator.ViewModels
{
    public class ArtListVM: BaseViewModel
    {
        #region Property
        private ObservableCollection<ImageGeneratorModel> _imagesModels = new ObservableCollection<ImageGeneratorModel>();
        public ObservableCollection<ImageGeneratorModel> ImagesModels
        {
            get => _imagesModels;
            set
            {
                SetProperty(ref _imagesModels, value);
                OnPropertyChanged(nameof(IsEmptyItems));
            }
        }

        /// <summary>
        /// With a null collection this compares null with 0, so it yields false rather than true.
        /// </summary>
        public bool IsEmptyItems => _imagesModels?.Count == 0;

        public string Coins
        {
            get
            {
                return IsSubscriptionActive ? "Pro Active" : "Buy Pro";
            }
        }
        #endregion
        public Command SelectImageCommand { get; private set; }
        public INavigation Navigation { get; internal set; }

        private bool fisrtInit = true;
        public ArtListVM()
        {
            SelectImageCommand = new Command<ImageGeneratorModel>(OnSelectImage);

            LoadImages();

            MessagingCenter.Subscribe<ImageGeneratorModel>(this, "UpdateImages", OnUpdate);
            MessagingCenter.Subscribe<ImageGeneratorModel>(this, "DeleteImages", OnDelete);

            RunCheckLoop();
        }


        /// <summary>
        /// This loop never ends. An exception from one check is swallowed, and the loop still waits
        /// 3000 ms before the next pass.
        /// </summary>
        private async void RunCheckLoop()
        {
            while (true)
            {
                try
                {
                    await OnCheck();
                }
                catch (Exception)
                {
                }
                await Task.Delay(3000);
            }
        }

        public void OnAppearing()
        {
            OnPropertyChanged(nameof(Coins));
            OnPropertyChanged(nameof(IsEmptyItems));
            // The constructor already started a load, so the first appearance only clears the
            // flag. Every later appearance reloads the whole list.
            if (!fisrtInit)
            {
                //обновление списка картинок

                LoadImages();

            }
            else
            {
                fisrtInit = false;
            }

        }

        private void OnDelete(ImageGeneratorModel model)
        {
            ImagesModels.Remove(model);
            Navigation.PopAsync();
        }

        private async Task OnCheck()
        {
            var processingImgs = await DataService.GetProcessing();
            if (processingImgs.Count == 0)
            {
                return;
            }
            // All processing items are loaded in parallel, and the method awaits until each one
            // finishes. An empty result returns before any task is made.
            var tasks = new List<Task>();
            foreach (var item in processingImgs)
            {
                tasks.Add(GenerationImageService.LoadingProcessignImages(item));
            }
            await Task.WhenAll(tasks);
        }

        private void OnSelectImage(ImageGeneratorModel img)
        {
            Navigation.PushAsync(new PreviewImgPage(img));
        }

        /// <summary>
        /// Обновлнение элемента
        /// </summary>
        public void OnUpdate(ImageGeneratorModel model)
        {
            // When no item has the same Id, FirstOrDefault gives null and IndexOf gives -1, so the
            // model goes to the top. A match is replaced at its old position.
            var item = ImagesModels.FirstOrDefault(x => x.Id == model.Id);
            var index = ImagesModels.IndexOf(item);
            if (index > -1)
            {
                ImagesModels.Remove(item);
                ImagesModels.Insert(index, model);
            }
            else
            {
                ImagesModels.Insert(0, model);
            }

            OnPropertyChanged(nameof(Coins));
        }

        public async Task LoadImages()
        {
            // The handler is detached from the old collection so that it stops raising
            // IsEmptyItems once the new collection replaces it.
            if(ImagesModels != null)
            {
                //Откллючаем событие перед очисткой
                ImagesModels.CollectionChanged -= ImagesModels_CollectionChanged;
            }

            var items = await DataService.GetAllImages();
            // Assigning through the property raises both ImagesModels and IsEmptyItems before the
            // handler is attached to the new instance.
            ImagesModels = new ObservableCollection<ImageGeneratorModel>(items);

            //Регистраируем после присвоения новой коллекции
            ImagesModels.CollectionChanged += ImagesModels_CollectionChanged;
        }

        private void ImagesModels_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(nameof(IsEmptyItems));
        }
    }
}
