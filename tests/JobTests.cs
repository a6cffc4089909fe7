using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class JobTests
{
	[Fact]
	public void RecipesCombineInAnyOrder ()
	{
		Engine.Reset ();
		Engine.AddScene ("Game", () => {
			var star = new GameObject ("star");
			star.AddComponent<butterfly> ().defaultButterfly = new GameObject ("defaultButterfly");
		});
		SceneManager.LoadScene ("Game");
		Engine.Frame ();
		Engine.Frame ();
		butterfly b = GameObject.Find ("star").GetComponent<butterfly> ();

		Assert.Equal ("Magma", b.GetCombinedElement ("Spirit", "Earth", "Fire"));
		Assert.Equal ("Nature", b.GetCombinedElement ("Water", "Spirit", "Earth"));
		Assert.Equal ("Mist", b.GetCombinedElement ("Fire", "Water", "Spirit"));
		Assert.Equal ("Rainbow", b.GetCombinedElement ("Mist", "Magma", "Nature"));
		Assert.Equal ("no element", b.GetCombinedElement ("Earth", "Earth", "Fire"));
	}
}
