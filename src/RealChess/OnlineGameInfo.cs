/*
 * Plain data holders for an online chess game: cPlayer keeps one player's profile, statistics,
 * time settings and location, and OnlineGameInfo keeps the opponent plus connection ids and time
 * settings. Neither has logic, so callers set fields directly.
 */
using UnityEngine;

namespace RealChess
{
    public class cPlayer
    {
        public string name;
        public int game_version = 0;

        // basic statistics
        public string flag_code;
        public string languagle;
        public int raiting;
        public int wins;
        public int draws;
        public int looses;
        public int forcequits;

        // online game settings
        public int time_limit = 0;
        public int time_movemax = -1;
        public int time_move_incr = 0;

        public string loc_country;
        public float loc_lat = 0;
        public float lov_lon = 0;

        // additional data
        public string unique_id;
        public string user_id;

        public cPlayer()
        {
        }
    }

    /// <summary>
    /// Stores global data about current online game.
    /// </summary>
    public class OnlineGameInfo
    {
        /// <summary>
        /// Null until assigned, since nothing here initializes it.
        /// </summary>
        public cPlayer player_opponent;
        public int player_side;

        public int tnet_port_id;
        public int tnet_channel_id;

        public int ph_port_id;
        public string ph_server_id;
        public string ph_room_id;

        /// <summary>
        /// Same three time fields and defaults as in cPlayer.
        /// </summary>
        public int time_limit = 0;
        public int time_movemax = -1;
        public int time_move_incr = 0;
    }    
}
