using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Zoo.Tests
{
    public class MapTests
    {
        [Fact]
        public void TheBusBringsAVisitorWhoPaysACoinAndWalksOn()
        {
            Assembly zoo = null;
            Play run = Play.Run("wait 4\ntap Play\nwait 20\n", before: a => zoo = a);
            Assert.Equal("", run.Errors);
            Assert.EndsWith("screen=02_Choose_Section coins=101", run.Status[2]);
            Assert.Contains("prefs str_money = 101", run.Lines);
            Assert.Equal("101", run.Prefs()["str_money"]);

            // The one visitor is still on the map, walking its path away from the gate.
            dynamic visitors = zoo.GetType("Visitors_Manager").GetField("insta").GetValue(null);
            dynamic v = ((object[])visitors.m_Visitors).Cast<dynamic>().Single(p => p.Obj.activeSelf);
            Assert.True(v.m_enabled && v.f_Move_Speed > 0);
            Assert.True((float)(v.transf.position - v.m_First_Point.position).magnitude > 1f);
        }

        [Fact]
        public void EveryVisitorOfAFullBusLeavesSoTheNextBusBringsAsMany()
        {
            // Twelve animals, six visitors: the sixth walks at f_Move_Speed.x - 5 y, which must
            // stay above 0, or it never leaves and the next bus brings one visitor fewer.
            string prefs = Path.Combine(Path.GetTempPath(), "zoo-map-" + System.Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(prefs, new[] { "str_money\t100" }.Concat(Enumerable.Range(0, 12).Select(i => "animal_" + i + "\ty999999")));
            Play run = Play.Run("wait 4\ntap Play\nwait 200\n", prefs);
            Assert.Equal("", run.Errors);
            int first = run.IndexOf("prefs str_money = 106");
            Assert.True(first > 0 && run.IndexOf("prefs str_money = 112", first) > first);
        }
    }
}
