/*
 * Passes the inspector-set dialog button labels to DialogManager.Instance at Start.
 */
using UnityEngine;

public class NativeDialogManager : MonoBehaviour 
{
	public string DecideLabel;
	public string CancelLabel;
	public string CloseLabel;
	
	private void Start () 
	{
		DialogManager.Instance.SetLabel(DecideLabel, CancelLabel, CloseLabel);
	}
}
