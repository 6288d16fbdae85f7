/// <summary>
/// Base of the view models: change notification through adh, and CanExecute, which the
/// commands of a view model ask.
/// </summary>
public abstract class nh : PrivoVex.Data.PropertyChanges
{
    protected void adh(string propertyName) => OnPropertyChanged(propertyName);

    /// <summary>
    /// True unless a view model says otherwise.
    /// </summary>
    public virtual bool CanExecute => true;
}
