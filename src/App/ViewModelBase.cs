namespace App
{
    /// <summary>
    /// Base of the view models: change notification through OnPropertyChanged, and CanExecute,
    /// which the commands of a view model ask.
    /// </summary>
    public abstract class ViewModelBase : PrivoVex.Data.PropertyChanges
    {
        /// <summary>
        /// True unless a view model says otherwise.
        /// </summary>
        public virtual bool CanExecute => true;
    }
}
