namespace milaTor.Widget
{
    /// <summary>
    /// Ids of the panels WidgetManager pushes; one per panel of the game.
    /// </summary>
    public enum WidgetName
    {
        None,
        DailyBonusPanel,
        ShopPanel,
        SettingPanel,
        SceneSelectPanel,
        LevelSelectPanel,
        GaragePanel,
        UnlockTypePanel,
        HouseAdPanel,
        ItemsTipPanel,
        ExitGamePanel,
    }
}
