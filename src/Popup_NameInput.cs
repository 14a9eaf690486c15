using UnityEngine;
using com.dornetro.unityLibraries.L2;

/// <summary>
/// Asks a player without a name for one (raid boss version 2 shows names in its rankings); once
/// the name is saved, the raid boss top screen is entered again.
/// </summary>
public class Popup_NameInput : PopupController {

	public override void PopUpInitialize(){
		ClickEvent.SetOnClickEvent(Find("Alpha/Contents/Button_OK"), () => {
			DoneNameInput();
		});
	}

	public void OpenNameInputPopup(){
		Find("Alpha/Contents/Input").GetComponent<UIInput>().value = string.Empty;
		FindUILabel("Alpha/Contents/Notice").text = "名前を入力してください";
		OpenPopup();
	}

	/// <summary>
	/// Takes the trimmed input of 1 to 10 characters, as Layout_ReName does.
	/// </summary>
	private void DoneNameInput(){
		string name = Find("Alpha/Contents/Input").GetComponent<UIInput>().value.Trim();
		if(name == string.Empty){
			FindUILabel("Alpha/Contents/Notice").text = "名前を入力してください";
			return;
		}
		if(name.Length > 10){
			FindUILabel("Alpha/Contents/Notice").text = "名前は10文字以内で設定してください";
			return;
		}
		GlobalLayoutController.serverErrorRetryAction = () => {
			DoneNameInput();
		};
		GlobalLayoutController.ViewConnecting();
		UserData.Rename(name, () => {
			GlobalLayoutController.HideConnecting();
			ClosePopup();
			Control.ChangeLayout("Layout_RaidBoss2Top");
		}, () => {
			GlobalLayoutController.ViewServerError();
		});
	}
}
