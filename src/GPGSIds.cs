/// <summary>
/// Holds fixed string identifiers for one leaderboard and seventeen achievements, so callers can
/// refer to each by a named constant instead of repeating the literal; the class has no state or
/// behavior.
/// </summary>
public static class GPGSIds
{
    /// <summary>
    /// Because these are const, each value is copied into calling code at compile time, so editing
    /// one here only takes effect in assemblies rebuilt against this class.
    /// </summary>
    public const string achievement_death_to_death = "YOUR_ACHIEVEMENT_ID_DEATH_TO_DEATH";
    /// <summary>
    /// The only leaderboard identifier; its leaderboard_ prefix separates it from the achievement_
    /// constants around it.
    /// </summary>
    public const string leaderboard_worlds_greatest_farters = "YOUR_LEADERBOARD_ID_WORLDS_GREATEST_FARTERS";
    public const string achievement_coin_collector = "YOUR_ACHIEVEMENT_ID_COIN_COLLECTOR";
    public const string achievement_rags_to_riches = "YOUR_ACHIEVEMENT_ID_RAGS_TO_RICHES";
    public const string achievement_cool_beans = "YOUR_ACHIEVEMENT_ID_COOL_BEANS";
    public const string achievement_firsttime_curstomer = "YOUR_ACHIEVEMENT_ID_FIRSTTIME_CURSTOMER";
    public const string achievement_free_fartin = "YOUR_ACHIEVEMENT_ID_FREE_FARTIN";
    public const string achievement_cheese_enthusiast = "YOUR_ACHIEVEMENT_ID_CHEESE_ENTHUSIAST";
    public const string achievement_easy_money = "YOUR_ACHIEVEMENT_ID_EASY_MONEY";
    public const string achievement_pizzaria = "YOUR_ACHIEVEMENT_ID_PIZZARIA";
    public const string achievement_fists_of_farty = "YOUR_ACHIEVEMENT_ID_FISTS_OF_FARTY";
    public const string achievement_gettin_gassy = "YOUR_ACHIEVEMENT_ID_GETTIN_GASSY";
    public const string achievement_its_a_gas_gas_gas = "YOUR_ACHIEVEMENT_ID_ITS_A_GAS_GAS_GAS";
    public const string achievement_blimp_bashing = "YOUR_ACHIEVEMENT_ID_BLIMP_BASHING";
    public const string achievement_dont_fear_the_reaper = "YOUR_ACHIEVEMENT_ID_DONT_FEAR_THE_REAPER";
    public const string achievement_shopping_spree = "YOUR_ACHIEVEMENT_ID_SHOPPING_SPREE";
    public const string achievement_plane_pain = "YOUR_ACHIEVEMENT_ID_PLANE_PAIN";
    public const string achievement_oh_the_humanity = "YOUR_ACHIEVEMENT_ID_OH_THE_HUMANITY";

}
