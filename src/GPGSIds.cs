/// <summary>
/// Holds the string identifiers passed to the games service for leaderboards and achievements, as
/// 21 compile-time constants. Sixteen are leaderboards, one for each pairing of four maps (arena,
/// warehouse, cargo ship, training ground) with four mission kinds (survive, wipe out, rescue,
/// bomb). The other five are achievements: primary, middle, advanced, elite and master. Because
/// they are const, their values are copied into each caller when it is compiled, so changing one
/// requires rebuilding the code that uses it. Each name pairs a map with a mission, which makes a
/// missing combination easy to spot.
/// </summary>
public static class GPGSIds {
    public const string leaderboard_arena_survive_mission_rank = "YOUR_LEADERBOARD_ID_ARENA_SURVIVE";
    public const string leaderboard_warehouse_wipe_out_mission_rank = "YOUR_LEADERBOARD_ID_WAREHOUSE_WIPE_OUT";
    public const string leaderboard_cargo_ship_rescue_mission_rank = "YOUR_LEADERBOARD_ID_CARGO_SHIP_RESCUE";
    public const string leaderboard_arena_bomb_mission_rank = "YOUR_LEADERBOARD_ID_ARENA_BOMB";
    public const string achievement_elite = "YOUR_ACHIEVEMENT_ID_ELITE";
    public const string achievement_primary = "YOUR_ACHIEVEMENT_ID_PRIMARY";
    public const string achievement_advanced = "YOUR_ACHIEVEMENT_ID_ADVANCED";
    public const string leaderboard_training_ground_rescue_mission_rank = "YOUR_LEADERBOARD_ID_TRAINING_GROUND_RESCUE";
    public const string leaderboard_training_ground_survive_mission_rank = "YOUR_LEADERBOARD_ID_TRAINING_GROUND_SURVIVE";
    public const string achievement_middle = "YOUR_ACHIEVEMENT_ID_MIDDLE";
    public const string leaderboard_warehouse_survive_mission_rank = "YOUR_LEADERBOARD_ID_WAREHOUSE_SURVIVE";
    public const string leaderboard_training_ground_wipe_out_mission_rank = "YOUR_LEADERBOARD_ID_TRAINING_GROUND_WIPE_OUT";
    public const string leaderboard_training_ground_bomb_mission_rank = "YOUR_LEADERBOARD_ID_TRAINING_GROUND_BOMB";
    public const string leaderboard_cargo_ship_survive_mission_rank = "YOUR_LEADERBOARD_ID_CARGO_SHIP_SURVIVE";
    public const string leaderboard_warehouse_bomb_mission_rank = "YOUR_LEADERBOARD_ID_WAREHOUSE_BOMB";
    public const string leaderboard_arena_rescue_mission_rank = "YOUR_LEADERBOARD_ID_ARENA_RESCUE";
    public const string achievement_master = "YOUR_ACHIEVEMENT_ID_MASTER";
    public const string leaderboard_warehouse_rescue_mission_rank = "YOUR_LEADERBOARD_ID_WAREHOUSE_RESCUE";
    public const string leaderboard_arena_wipe_out_mission_rank = "YOUR_LEADERBOARD_ID_ARENA_WIPE_OUT";
    public const string leaderboard_cargo_ship_wipe_out_mission_rank = "YOUR_LEADERBOARD_ID_CARGO_SHIP_WIPE_OUT";
    public const string leaderboard_cargo_ship_bomb_mission_rank = "YOUR_LEADERBOARD_ID_CARGO_SHIP_BOMB";
}
