using System;

// An item's description in each translated language (blank = keep the English one).
[Serializable]
public class WI_LocalizedDescription
{
	public string chinese = string.Empty;
	public string korean = string.Empty;
	public string japanese = string.Empty;
	public string german = string.Empty;
	public string french = string.Empty;
	public string spanish = string.Empty;
	public string italian = string.Empty;
	public string portuguese = string.Empty;
	public string russian = string.Empty;
}
