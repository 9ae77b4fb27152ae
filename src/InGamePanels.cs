/// <summary>
/// Indexes UIManager.panels; each value's name also names its panel object.
/// </summary>
public enum InGamePanels
{
    LevelCompletePanel,
    GameCompletePanel,
    TimeoutPanel,
    DoubleGamePlayLevelCompletePanel
}
