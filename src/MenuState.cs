namespace Assets.Scripts
{
    /// <summary>
    /// The states of MenuManager's conversation menu.
    /// </summary>
    public enum MenuState
    {
        Moving,
        PersonSelected,
        ShowLookText,
        ShowTalkTree,
        ShowAnswer
    }
}
