// The leaderboards (J17): the form that creates or joins a board by name and password, and the board's 20 rows sorted by best or total waves.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The select menu asks for a board's name and password (create makes the board and joins it);
    /// the board menu shows its title, the sort buttons and 20 player rows.
    /// </summary>
    static partial void AddLeaderboards(GameObject leaderboardMenu, GameObject leaderboardSelectMenu)
    {
        GameObject form = leaderboardSelectMenu;
        Label(form, "BoardPrompt", "Leaderboard name and password");
        form.Add<LeaderboardSelectMenu>("_leaderboard", Obj("BoardName", form).Add<UIInput>(), "_password", Obj("BoardPass", form).Add<UIInput>(),
            "_infoLabel", Label(form, "BoardInfo", ""), "_joinLeaderboard", SfxBtn(form, "BoardJoin"), "_createLeaderboard", SfxBtn(form, "BoardCreate"),
            "_back", form.GetComponentInChildren<Button>(), "_errLB", Obj("BoardNameError", form).Add<UISprite>(), "_errPW", Obj("BoardPassError", form).Add<UISprite>());

        LeaderboardPlayer[] rows = new LeaderboardPlayer[20];
        for (int i = 0; i < rows.Length; i++)
        {
            GameObject row = Obj("LbRow" + (i + 1), leaderboardMenu);
            rows[i] = row.Add<LeaderboardPlayer>("_bkg", row.Add<UISprite>(), "_pos", Label(row, "LbRank" + (i + 1), ""),
                "_name", Label(row, "LbName" + (i + 1), ""), "_best", Label(row, "LbBest" + (i + 1), ""), "_total", Label(row, "LbTotal" + (i + 1), ""));
        }
        leaderboardMenu.Add<LeaderboardDisplay>("_title", Label(leaderboardMenu, "BoardTitle", ""), "_lPlayers", rows,
            "_sortBtnBest", SfxBtn(leaderboardMenu, "BoardBest"), "_sortBtnTotal", SfxBtn(leaderboardMenu, "BoardTotal"));
    }
}
