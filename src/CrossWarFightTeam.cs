/*
 * Fills one side of a bout from its server name and formation list: a server label, an icon with a
 * dead mark for each slot, the player fighting this round, and a WIN or LOSE mark.
 */
using System.Collections.Generic;
using Logic;
using Logic.LPC;
using UnityEngine;

public class CrossWarFightTeam : MonoBehaviour
{
    public GameObject fighter;
    public List<GameObject> players;
    public UILabel serverLabel;

    private UILabel win;
    public int id;
    private string server;
    private LPCValue playerData;

    /// <summary>
    /// Runs on the first SetData, using a null win as the sign, and adds the fighter and player
    /// components at runtime.
    /// </summary>
    private void Init()
    {
        fighter.AddComponent<CrossWarFighter>();
        foreach (GameObject player in players)
        {
            player.AddComponent<CrossWarPlayer>();
        }
        win = U3DUtil.FindChild(fighter, "Win").GetComponent<UILabel>();
        win.text = string.Empty;
    }

    public void SetData(int id, string name, LPCValue v)
    {
        if (win == null)
        {
            Init();
        }
        this.id = id;
        server = name;
        playerData = v;

        serverLabel.text = "[46bfb8]" + CrossWarM.GetServerName(name) + L.CrossWarFightTeam_1;

        for (int i = 0; i < players.Count; i++)
        {
            CrossWarPlayer player = players[i].GetComponent<CrossWarPlayer>();
            // Slot i uses the i-th formation entry; slots without player data are skipped and keep
            // their old display.
            LPCValue d = CrossWarM.GetPlayerData(server, playerData.AsArray[i].AsString);
            if (d == null) continue;

            bool isDead = CrossWarM.IsPlayerDead(d.AsMapping["rid"].AsString, i, id);
            player.SetData(d, isDead);

            // Round 5 has no slot of its own and uses the last one; with five slots, rounds 4 and
            // 5 both show slot 4.
            if (i == CrossWarM.GetFightingRound() || (CrossWarM.GetFightingRound() == 5 && i == players.Count - 1))
            {
                fighter.GetComponent<CrossWarFighter>().SetFighter(d);
            }
        }

        // 0 clears the mark, -1 shows LOSE and 1 shows WIN; any other value leaves the previous
        // text.
        int tresult = CrossWarM.GetTeamResult(id);
        if (tresult == 0)
        {
            win.text = string.Empty;
        }
        else if (tresult == -1)
        {
            win.text = "[ffc75a]LOSE";
        }
        else if (tresult == 1)
        {
            win.text = "[ffc75a]WIN";
        }
    }
}
