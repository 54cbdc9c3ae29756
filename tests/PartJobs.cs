/*
 * Checks small visual scripts: the title gradient's corner colours in the show output, the garage
 * fade and bike turn, the spinning booster and the minimap camera.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PartJobs : Play
{
	[Fact]
	public void Gradient_colours_the_title_from_end_to_start_colour()
	{
		// The default order is black, white, white, black; Horizontal gives black, black, white,
		// white, and Offset 0.5 brings the white side down to 127.
		Assert.Contains("Title: TRAFFIC BIKE [RGBA(0, 0, 0, 255) RGBA(255, 255, 255, 255) RGBA(255, 255, 255, 255) RGBA(0, 0, 0, 255)]", Do("show"));
		var gradient = Find<Gradient>();
		gradient.GradientType = Gradient.Type.Horizontal;
		Assert.Contains("[RGBA(0, 0, 0, 255) RGBA(0, 0, 0, 255) RGBA(255, 255, 255, 255) RGBA(255, 255, 255, 255)]", Do("show"));
		gradient.Offset = 0.5f;
		Assert.Contains("[RGBA(0, 0, 0, 255) RGBA(0, 0, 0, 255) RGBA(127, 127, 127, 255) RGBA(127, 127, 127, 255)]", Do("show"));
	}

	[Fact]
	public void Small_motions_swing_spin_hide_follow_and_draw()
	{
		Do("click Menupage.ShowModesNow", "wait 0.02");
		Assert.True(Open("Fade"));
		Do("click Upgradepage.Upgradeup", "wait 1");
		Assert.False(Open("Fade"));
		var bike = GameObject.Find("Bike1").transform;
		// The garage bike stays at 330 degrees for about two more seconds and then turns to 0.
		Assert.Equal(330f, bike.eulerAngles.y, 0);
		Do("wait 2");
		Assert.Equal(330f, bike.eulerAngles.y, 0);
		Do("wait 1");
		Assert.True(bike.eulerAngles.y < 0.5f || bike.eulerAngles.y > 359.5f);

		Race();
		Assert.InRange(AI_RandomCreate.obj.Rand, 1, 4);
		Do("wait 5.5", "click UIcontrol.Accelnow", "wait 1");
		var booster = AIvehilcecontrol.Obj.Boosters[0].transform;
		float turn = booster.eulerAngles.y;
		Do("wait 0.2");
		// The booster turns 10 degrees in 0.2 s, taken modulo 360; the minimap sits 30 above the
		// race camera.
		Assert.Equal((turn + 10) % 360, booster.eulerAngles.y, 1);
		var minimap = Find<Followcam>().transform.position;
		Assert.InRange(minimap.z, Camfollow.Obj.transform.position.z - 1.5f, Camfollow.Obj.transform.position.z);
		Assert.Equal(Camfollow.Obj.transform.position.y + 30, minimap.y, 1);
	}
}
