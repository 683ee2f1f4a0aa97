/*
 * A gender picker with two buttons. Choosing one highlights it, dims the other to alpha 200, swaps
 * sprites, shows its tutorial object and passes the choice to the avatar and player controllers.
 * The choice is then saved under the "gender" key, with true meaning boy. Start wires the buttons
 * and replays a saved choice so the UI and controllers match it. DisableForTutorial shows both
 * buttons unselected with both tutorial objects visible.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SetGender : MonoBehaviour
{
	bool success;

	[Header("Controllers")]
	public AvatarController avatarController;
	public PlayerController playerController;

	[Header("Sprites")]
	public Sprite boy_disabled;
	public Sprite boy_enabled;
	public Sprite girl_disabled;
	public Sprite girl_enabled;

	[Header("GameObjects")]
	public GameObject boy;
	public GameObject girl;
	public GameObject tutBoy;
	public GameObject tutGirl;

	bool disabled;

	void Start()
	{
		boy.GetComponent<Button>().onClick.AddListener(SetBoy);
		girl.GetComponent<Button>().onClick.AddListener(SetGirl);

		if(DataOperations.HasInformation("gender"))
		{
			// A saved true restores boy and false restores girl. With no saved key nothing is
			// selected, and nothing is saved until a button is pressed.
			bool active = DataOperations.LoadBool("gender", out success);

			if(active) SetBoy();
			else SetGirl();
		}
	}

	void SetBoy()
	{
		boy.GetComponent<Image>().color = new Color32 (255, 255, 255, 255);
		girl.GetComponent<Image>().color = new Color32 (255, 255, 255, 200);

		boy.GetComponent<Image>().sprite = boy_enabled;
		girl.GetComponent<Image>().sprite = girl_disabled;

		// SetNativeSize refits each button's rect to its newly assigned sprite.
		boy.GetComponent<Image>().SetNativeSize();
		girl.GetComponent<Image>().SetNativeSize();

		tutBoy.SetActive(true);
		tutGirl.SetActive(false);

		avatarController.SetGender(true);
		playerController.SetGender(true);

		DataOperations.Save("gender", true);
	}

	void SetGirl()
	{
		boy.GetComponent<Image>().color = new Color32 (255, 255, 255, 200);
		girl.GetComponent<Image>().color = new Color32 (255, 255, 255, 255);

		boy.GetComponent<Image>().sprite = boy_disabled;
		girl.GetComponent<Image>().sprite = girl_enabled;

		boy.GetComponent<Image>().SetNativeSize();
		girl.GetComponent<Image>().SetNativeSize();

		tutBoy.SetActive(false);
		tutGirl.SetActive(true);

		avatarController.SetGender(false);
		playerController.SetGender(false);

		DataOperations.Save("gender", false);
	}

	public void DisableForTutorial()
	{
		disabled = true;

		boy.GetComponent<Image>().color = new Color32 (255, 255, 255, 255);
		girl.GetComponent<Image>().color = new Color32 (255, 255, 255, 255);

		boy.GetComponent<Image>().sprite = boy_disabled;
		girl.GetComponent<Image>().sprite = girl_disabled;

		boy.GetComponent<Image>().SetNativeSize();
		girl.GetComponent<Image>().SetNativeSize();

		tutBoy.SetActive(true);
		tutGirl.SetActive(true);
	}
}
