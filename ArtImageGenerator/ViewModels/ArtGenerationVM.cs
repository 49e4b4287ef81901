/*
 * Holds the bindable state of the image-generation screen: the selected tab segment, the
 * description and negative description, and a strength value that starts at 70. Each setter goes
 * through SetProperty from BaseViewModel, so bound views are notified only when a value really
 * changes. Setting SelectedSegment also recomputes IsByImage.
 */
using System;
using Xamarin.Forms;

namespace ArtImageGenerator.ViewModels
{
    /// <summary>
    /// Страница генерации картинки
    /// </summary>
    public class ArtGenerationVM: BaseViewModel
    {
        #region Property
        private int _selectedSegment;
        /// <summary>
        /// Индекс текущего выбранеого сегмента на вкладку
        /// </summary>
        public int SelectedSegment 
        { 
            get => _selectedSegment;
            set 
            {
                SetProperty(ref _selectedSegment, value);
                // This runs on every set, even when SetProperty found the value unchanged. Segment
                // 1 gives true, and any other index gives false.
                IsByImage = _selectedSegment == 1;
            }
        }

        private bool _isByImage;
        /// <summary>
        /// Флаг, равный True, если открыта вкладка "Фото"
        /// </summary>
        public bool IsByImage  
        { 
            get => _isByImage;
            set 
            {
                SetProperty(ref _isByImage, value);
            }
        }

        private string description;
        public string Description 
        {
            get => description;
            set
            {
                SetProperty(ref description, value);
            } 
        }

        private string negativeDescription;
        public string NegativeDescription
        {
            get => negativeDescription;
            set
            {
                SetProperty(ref negativeDescription, value);
            }
        }

        private int promtStrength = 70;
        public int PromtStrength 
        { 
            get => promtStrength;
            set
            {
                SetProperty(ref promtStrength, value);
            }
        }
        #endregion
        #region COMMAND
        public Command SegmentChangedCommand { get; private set; }
        #endregion

        public ArtGenerationVM()
        {
            // The command hands its parameter over untyped, as object.
            SegmentChangedCommand = new Command(OnChangeSegment);
        }

        private void OnChangeSegment(object segment)
        {
            // This only writes the segment argument to the console. The tab switch reaches
            // IsByImage through SelectedSegment instead.
            Console.WriteLine(segment);
        }
    }
}
