using UnityEngine;
using Xunit;

public class InteractionTests
{
	static GameObject Player(Vector3 at)
	{
		GameObject p = new GameObject("Player");
		p.tag = "Player";
		p.transform.position = at;
		return p;
	}

	static Interactable Interactable(string name, Vector3 at, params InteractLogic[] logic)
	{
		GameObject go = new GameObject(name);
		go.transform.position = at;
		Interactable i = (Interactable)go.AddComponent(typeof(Interactable));
		i.nameOfObject = name;
		i.interactLogic = logic;
		return i;
	}

	static InteractLogic SetInt(string key, int value)
	{
		InteractLogic l = new InteractLogic();
		l.sendMessageTo = l.sendMessageFunctionName = string.Empty;	// as the inspector leaves them
		l.playerPrefsAction = INTERACT_PLAYERPREFS_ACTION.SetInt;
		l.playerPrefsKey = key;
		l.playerPrefsIntArg = value;
		return l;
	}

	static void PressInteract()
	{
		Driver.PressKey(KeyCode.E);
		Driver.RunFrames(2);
	}

	[Fact]
	public void J65_WalkingUpAndPressingInteractRunsTheFirstPassingLogic()
	{
		Driver.Reset();
		GameObject player = Player(Vector3.zero);
		new GameObject("Interaction").AddComponent(typeof(Interaction));
		InteractLogic locked = SetInt("DOOR", 1);
		locked.conditions[0] = new InteractLogicStatements();
		locked.conditions[0].ppKey = "HAS_KEY";
		Interactable door = Interactable("Door", new Vector3(10, 0, 0), locked, SetInt("DOOR", 2), SetInt("DOOR", 3));
		Driver.RunFrames(2);
		PressInteract();
		Assert.False(Engine.HasKey("DOOR"));
		player.transform.position = new Vector3(7, 0, 0);
		Driver.RunFrames(1);
		Assert.Same(door, Interaction.current);
		Assert.Contains("Door\nTalk", Driver.guiTexts);
		PressInteract();
		Assert.Equal(2, Engine.GetInt("DOOR"));
		Assert.Contains("INTERACT: Condition activated: \"Conditional Event\"", Driver.log);
	}

	[Fact]
	public void J65_ClickingThePromptInteractsAndTheNearestIsOffered()
	{
		Driver.Reset();
		Player(Vector3.zero);
		new GameObject("Interaction").AddComponent(typeof(Interaction));
		Interactable far = Interactable("Far", new Vector3(3, 0, 0), SetInt("USED", 1));
		Interactable near = Interactable("Near", new Vector3(0, 0, 2), SetInt("USED", 2));
		Driver.RunFrames(2);
		Assert.Same(near, Interaction.current);
		Rect r = Interaction.com.promptRect;
		Driver.Click(new Vector2((r.x + 5) * Screen.width / 960f, (r.y + 5) * Screen.height / 640f));
		Driver.RunFrames(1);
		Assert.Equal(2, Engine.GetInt("USED"));
	}

	[Fact]
	public void J65_AWallTaggedBlockInteractionLineCastHidesTheItem()
	{
		Driver.Reset();
		Player(Vector3.zero);
		new GameObject("Interaction").AddComponent(typeof(Interaction));
		Interactable("Crate", new Vector3(3, 1, 0), SetInt("USED", 1));
		GameObject wall = new GameObject("Wall");
		wall.tag = "BlockInteractionLineCast";
		wall.transform.position = new Vector3(1.5f, 1, 0);
		wall.AddComponent(typeof(BoxCollider));
		Driver.RunFrames(2);
		Assert.Null(Interaction.current);
		Object.Destroy(wall);
		Driver.RunFrames(2);
		Assert.NotNull(Interaction.current);
	}

	[Fact]
	public void J66_UpdateInteractionObjectsNowFindsObjectsMadeAfterStart()
	{
		Driver.Reset();
		Player(Vector3.zero);
		new GameObject("Interaction").AddComponent(typeof(Interaction));
		Driver.RunFrames(2);
		Interactable late = Interactable("Late", new Vector3(1, 0, 0), SetInt("USED", 1));
		Driver.RunFrames(2);
		Assert.Null(Interaction.current);
		new GameObject("Refresh").AddComponent(typeof(UpdateInteractionObjectsNow));
		Driver.RunFrames(3);
		Assert.Same(late, Interaction.current);
	}

	[Fact]
	public void J76_GarageKeyRevealedAndOffered()
	{
		Driver.Reset();
		Player(Vector3.zero);
		new GameObject("Interaction").AddComponent(typeof(Interaction));
		Interactable key = Interactable("Garage Key", new Vector3(1, 0, 0), SetInt("GARAGE_KEY", 1));
		key.gameObject.SetActive(false);
		GarageCodeTrigger trigger = (GarageCodeTrigger)new GameObject("SCRIPTS").AddComponent(typeof(GarageCodeTrigger));
		trigger.garageKey = key.gameObject;
		Driver.RunFrames(2);
		Assert.Null(Interaction.current);
		trigger.SendMessage("ActivateGarageKey");
		Driver.RunFrames(1);
		PressInteract();
		Assert.Equal(1, Engine.GetInt("GARAGE_KEY"));
	}
}
