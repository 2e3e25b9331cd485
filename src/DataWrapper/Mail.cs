/// <summary>
/// A mail shown in the news list. mid is the mail id as text; NewsView names the item's object
/// after it. Global, as NewsView uses it without importing DataWrapper.
/// </summary>
public class Mail : NewsModel
{
	public string mid;
}
