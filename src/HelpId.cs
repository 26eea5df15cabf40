/// <summary>
/// Tutorial topic numbers for HelpMgr (StartTalk, CheckPlayingTalk, isCompleteHelp); help_N is topic N.
/// </summary>
public enum HelpId
{
    help_2 = 2,
    help_3 = 3,
    help_4 = 4,
    help_7 = 7
}
