/// <summary>
/// General popup message ids (ShowGeneralPopup). 32 is the message the network code shows when a
/// server reply reports failure.
/// </summary>
public enum GeneralPopupMsg
{
    Facebook_Server_ErrMsg_2 = 32
}
