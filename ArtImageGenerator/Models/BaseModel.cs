/*
 * Base for bindable models: SetProperty stores a value and raises PropertyChanged only on a real
 * change, and OnPropertyChanged lets setters announce dependent properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ArtImageGenerator.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "", Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);

            return true;
        }


        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The local copy keeps a handler removed after the null check from causing a null
            // call.
            var changed = PropertyChanged;

            if (changed == null)
                return;


            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
