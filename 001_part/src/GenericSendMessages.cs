using UnityEngine;
[System.Serializable]
public class GenericSendMessages{

	public string goToFind;//this go will be find inside
	public string functionName;//this is the function of this gameobject comp

	public GenericSendMessages(){
			goToFind=string.Empty;
			functionName=string.Empty;
	}

}
