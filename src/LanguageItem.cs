/// <summary>
/// Bindable language entry shown in the language picker.
/// </summary>
public sealed class LanguageItem : PrivoVex.Data.PropertyChanges
{
	private bool isSelected;

	private string langCode;

	private string language;

	private short langId;

	private string imagePath;

	public bool IsSelected
	{
		get
		{
			return isSelected;
		}
		// Every setter raises a change notification through OnPropertyChanged even when the new value equals the
		// old one, so bound views refresh on each assignment.
		set
		{
			isSelected = value;
			OnPropertyChanged("IsSelected");
		}
	}

	public string sLangCode
	{
		get
		{
			return langCode;
		}
		set
		{
			langCode = value;
			OnPropertyChanged("sLangCode");
		}
	}

	public string sLanguage
	{
		get
		{
			return language;
		}
		set
		{
			language = value;
			OnPropertyChanged("sLanguage");
		}
	}

	public short LangID
	{
		get
		{
			return langId;
		}
		set
		{
			langId = value;
			OnPropertyChanged("LangID");
		}
	}

	public string sImagePath
	{
		get
		{
			return imagePath;
		}
		set
		{
			imagePath = value;
			OnPropertyChanged("sImagePath");
		}
	}

	public LanguageItem()
	{
	}
}
