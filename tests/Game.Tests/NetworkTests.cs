/*
 * Checks that the energy sync sends one request through the test server and copies the canned
 * reply's energy, energy time and per-code energy spend onto the player and the UI control.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NetworkTests : GameTest
{
    [Fact]
    public void EnergySyncSendsItsRequestAndFillsThePlayerFromTheReply()
    {
        GameServer server = Server();
        server.Replies[4000] = "{\"ret\":1,\"error\":0,\"data\":{\"energy\":12,\"energytime\":1700000000000,\"curTime\":1699999990000,\"e_charge_time\":480,\"energy_list\":[{\"code\":3,\"minusEnergy\":2}]}}";
        Make<GlobalData>();
        FriendEvent friends = Make<FriendEvent>();
        RF2UI_Control ui = friends.gameObject.AddComponent<RF2UI_Control>();
        ui.Root_grp = Objects(16, "Root_grp");

        ui.facebook_json.Energy_Sync();

        Assert.True(RunUntil(() => Player.Instance().Energy == 12));
        Assert.Equal(1700000000000L, Player.Instance().EnergyTime);
        Assert.Equal(2, ui.spendEnergy[3]);
        // Exactly one request is expected, and its body must contain a double quote, so an empty
        // or bare-value body fails.
        Assert.Contains("\"", server.RequestsFor(4000).Single());
    }
}
