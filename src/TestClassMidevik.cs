/*
 * Holds compile-time string constants that give sound asset paths under Assets/Sounds, grouped
 * into nested static classes that follow the folder layout. Each path keeps its file extension,
 * which varies between wav, mp3 and ogg, so callers must pass the full string as given. Because
 * the values are const, they are copied into calling code at compile time, and a change here takes
 * effect only once that code is recompiled. Access goes through the full nesting, for example
 * TestClassMidevik.Sounds.Guns.Shotgun.
 */
using System;

public static class TestClassMidevik {
#region Nested type: Sounds

    /// <summary>
    /// Root of the path tree; each nested class lists the files of one subfolder of Assets/Sounds.
    /// </summary>
    public static class Sounds {
#region Nested type: Drops

        /// <summary>
        /// Paths in the Drops folder, mixing wav and mp3 files.
        /// </summary>
        public static class Drops
        {
            public const string Box_rop =
                "Assets/Sounds/Drops/Box_Drop.wav";

            public const string Box_and =
                "Assets/Sounds/Drops/Box_Land.mp3";

            public const string Box_pen =
                "Assets/Sounds/Drops/Box_Open.mp3";

            public const string BubbleShieldClose =
                "Assets/Sounds/Drops/BubbleShieldClose.mp3";

            public const string BubbleShieldOpen =
                "Assets/Sounds/Drops/BubbleShieldOpen.mp3";

            public const string CoinPickup =
                "Assets/Sounds/Drops/CoinPickup.mp3";

            public const string Upgrade =
                "Assets/Sounds/Drops/Upgrade.mp3";
        }

#endregion

#region Nested type: Enemy

        /// <summary>
        /// Enemy folder paths; EnemyHit is the only ogg here and ShipIdle the only wav.
        /// </summary>
        public static class Enemy
        {
            public const string EarthQuake =
                "Assets/Sounds/Enemy/EarthQuake.mp3";

            public const string EnemyDeath1 =
                "Assets/Sounds/Enemy/EnemyDeath1.mp3";

            public const string EnemyDeath2 =
                "Assets/Sounds/Enemy/EnemyDeath2.mp3";

            public const string EnemyDeath3 =
                "Assets/Sounds/Enemy/EnemyDeath3.mp3";

            public const string EnemyExplosion =
                "Assets/Sounds/Enemy/EnemyExplosion.mp3";

            public const string EnemyHit =
                "Assets/Sounds/Enemy/EnemyHit.ogg";

            public const string EnemyLand =
                "Assets/Sounds/Enemy/EnemyLand.mp3";

            public const string ShipDoors =
                "Assets/Sounds/Enemy/ShipDoors.mp3";

            public const string ShipHitNormal =
                "Assets/Sounds/Enemy/ShipHitNormal.mp3";

            public const string ShipIdle =
                "Assets/Sounds/Enemy/ShipIdle.wav";
        }

#endregion

#region Nested type: Environment

        /// <summary>
        /// Environment folder paths: one ogg file and one mp3 file.
        /// </summary>
        public static class Environment
        {
            public const string Ambient =
                "Assets/Sounds/Environment/Ambient.ogg";

            public const string GroundHit =
                "Assets/Sounds/Environment/GroundHit.mp3";
        }

#endregion

#region Nested type: Explosions

        /// <summary>
        /// Explosions folder, holding a single mp3 path.
        /// </summary>
        public static class Explosions
        {
            public const string Blast =
                "Assets/Sounds/Explosions/Blast.mp3";
        }

#endregion

#region Nested type: Guns

        /// <summary>
        /// Guns folder paths: eleven entries across wav, mp3 and ogg files.
        /// </summary>
        public static class Guns
        {
            public const string Bubble =
                "Assets/Sounds/Guns/Bubble.wav";

            public const string Crossbow =
                "Assets/Sounds/Guns/Crossbow.wav";

            public const string Egg_rack =
                "Assets/Sounds/Guns/Egg_crack.ogg";

            public const string EnergyGun =
                "Assets/Sounds/Guns/EnergyGun.wav";

            public const string Fart =
                "Assets/Sounds/Guns/Fart.mp3";

            public const string Fast_ullet =
                "Assets/Sounds/Guns/Fast_Bullet.mp3";

            public const string Fast_ullet_zi =
                "Assets/Sounds/Guns/Fast_Bullet_Uzi.mp3";

            public const string Gun_lick =
                "Assets/Sounds/Guns/Gun_Click.ogg";

            public const string Reload =
                "Assets/Sounds/Guns/Reload.mp3";

            public const string Rocket =
                "Assets/Sounds/Guns/Rocket.mp3";

            public const string Shotgun =
                "Assets/Sounds/Guns/Shotgun.wav";
        }

#endregion

#region Nested type: Menu

        /// <summary>
        /// Menu folder paths for three menu sounds.
        /// </summary>
        public static class Menu
        {
            public const string Highlight =
                "Assets/Sounds/Menu/Highlight.mp3";

            public const string Strings =
                "Assets/Sounds/Menu/Strings.ogg";

            public const string Swoop =
                "Assets/Sounds/Menu/Swoop.mp3";
        }

#endregion

#region Nested type: Music

        /// <summary>
        /// Music folder paths; the nested Player class follows the Music/Player subfolder, so its
        /// paths also sit under Music.
        /// </summary>
        public static class Music
        {
            public const string FarmerField1 =
                "Assets/Sounds/Music/FarmerField1.ogg";

#region Nested type: Player

            /// <summary>
            /// Player sounds stored under Assets/Sounds/Music/Player and reached as
            /// Sounds.Music.Player.
            /// </summary>
            public static class Player
            {
                public const string Footstep =
                    "Assets/Sounds/Music/Player/Footstep.ogg";

                public const string Footstep2 =
                    "Assets/Sounds/Music/Player/Footstep2.ogg";

                public const string HitPlayer =
                    "Assets/Sounds/Music/Player/HitPlayer.mp3";
            }

#endregion
        }

#endregion

#region Nested type: _nimal

        /// <summary>
        /// Paths under the 1Animal folder: nine entries, all mp3 except the ogg Fart_as.
        /// </summary>
        public static class _nimal
        {
            public const string Fart_as =
                "Assets/Sounds/1Animal/Fart_Gas.ogg";

            public const string HitChick =
                "Assets/Sounds/1Animal/HitChick.mp3";

            public const string HitChicken =
                "Assets/Sounds/1Animal/HitChicken.mp3";

            public const string HitCow =
                "Assets/Sounds/1Animal/HitCow.mp3";

            public const string HitDog =
                "Assets/Sounds/1Animal/HitDog.mp3";

            public const string HitLlama =
                "Assets/Sounds/1Animal/HitLlama.mp3";

            public const string HitPeacock =
                "Assets/Sounds/1Animal/HitPeacock.mp3";

            public const string HitPig =
                "Assets/Sounds/1Animal/HitPig.mp3";

            public const string HitSheep =
                "Assets/Sounds/1Animal/HitSheep.mp3";
        }

#endregion
    }

#endregion
}
