/*
 * Drives a score-submission panel: it shows the last score and a player name, lets the player pick
 * an icon and edit the name, then posts the entry as a form and reports the result on a notice
 * label. Start finds the panel's objects by name and restores NameId and ScoreId from PlayerPrefs,
 * and SetStart refreshes the panel with Vehicle2D.score. submitButtonClick saves both values,
 * hides the inputs and calls score, which fills the form and starts the submitscore coroutine.
 * "Enter Name" serves as the no-name marker throughout.
 */
using System;
using System.Collections;
using UnityEngine;

public class SubmitScoreUI : MonoBehaviour
{
	private WWWForm score_Postdata;

	private WWW W_submit_score;

	/// <summary>
	/// These values are sent as form fields, so they are kept as strings.
	/// </summary>
	private string ApplicationID = "1072";

	private string DeviceUniqueID;

	private string StarId = "5";

	private string IconId = "1";

	private string ScoreId = "1000";

	/// <summary>
	/// The placeholder "Enter Name" means no name has been entered, and submission is refused while
	/// NameId equals it.
	/// </summary>
	private string NameId = "Enter Name";

	private GameObject Character;

	private GameObject ScoreText;

	private GameObject NameSprite;

	private GameObject NameText;

	private GameObject EditButton;

	private GameObject DefaultNameText;

	private GameObject NoticeBoardText;

	private GameObject SubmitButton;

	private bool Response;

	private GameObject IconList;

	private GameObject Panel_Score;

	private GameObject OkName;

    private void Start()
    {
        // On first run the defaults are stored so that both keys exist; on later runs the saved
        // values replace the defaults.
        if(!PlayerPrefs.HasKey("NameId"))
            PlayerPrefs.SetString("NameId", NameId);
        else
            NameId=PlayerPrefs.GetString("NameId");
        if (!PlayerPrefs.HasKey("ScoreId"))
            PlayerPrefs.SetString("ScoreId", ScoreId);
        else
            ScoreId=PlayerPrefs.GetString("ScoreId");
        this.DeviceUniqueID = SystemInfo.deviceUniqueIdentifier;
        this.NameSprite = GameObject.Find("NameSprite");
		this.NameText = GameObject.Find("NameText");
		this.NoticeBoardText = GameObject.Find("NoticeBoardText");
		this.EditButton = GameObject.Find("EditName");

		this.Character = GameObject.Find("Character");
		// The int overload of Random.Range excludes the upper bound, so this picks 1 to 10. For
		// example, 7 gives the sprite "character_7".
		this.IconId = UnityEngine.Random.Range(1, 11).ToString();
		this.Character.GetComponent<UISprite>().spriteName = "character_" + this.IconId;
		this.ScoreText = GameObject.Find("ScoreText");
		this.ScoreText.GetComponent<UILabel>().text = this.ScoreId;
		this.SubmitButton = GameObject.Find("SubmitButton");

		NGUITools.SetActive(this.NoticeBoardText, false);

		this.DefaultNameText = GameObject.Find("DefaultNameText");
		this.DefaultNameText.GetComponent<UILabel>().text = this.NameId;
		this.NameText.GetComponent<UILabel>().text = this.NameId;
		this.IconList = GameObject.Find("Icon List");
		this.Panel_Score = GameObject.Find("Panel - SubmitBoard");
		this.OkName = GameObject.Find("OkName");
		NGUITools.SetActive(this.OkName, false);
		// With a saved name, the name is shown as fixed text and the input sprite is hidden.
		// Without one, only the input stays visible and the edit button is hidden.
		if (this.NameId != "Enter Name")
		{
			this.DefaultNameText.GetComponent<UILabel>().text = this.NameId;
			NGUITools.SetActive(this.NameSprite, false);
		}
		else
		{
			NGUITools.SetActive(this.DefaultNameText, false);
			NGUITools.SetActive(this.EditButton, false);
		}
	}

    private void Update()
    {
    }

	/// <summary>
	/// Must run before submitscore, which sends score_Postdata. DateTime.ToString formats the date
	/// in the device's current culture.
	/// </summary>
	private void score()
	{
		DateTime now = DateTime.Now;
		this.score_Postdata = new WWWForm();
		this.score_Postdata.AddField("gameid", this.ApplicationID);
		this.score_Postdata.AddField("name", this.NameId);
		this.score_Postdata.AddField("score", this.ScoreId);
		this.score_Postdata.AddField("iconid", this.IconId);
		// A new star value from 1 to 5 is drawn on every submission and is not shown on the panel.
		this.StarId = UnityEngine.Random.Range(1, 6).ToString();
		this.score_Postdata.AddField("star", this.StarId);
		this.score_Postdata.AddField("uid", this.DeviceUniqueID);
		this.score_Postdata.AddField("date", now.ToString());
		this.StartCoroutine("submitscore");
	}

	/// <summary>
	/// Passing form data makes WWW send a POST, and the yield waits until the request ends. Success
	/// and failure both set Response and show the OK button; only the notice text differs.
	/// </summary>
	private IEnumerator submitscore()
	{
		this.W_submit_score = new WWW("http://www.veldeno.example/unity/games/savescore.aspx", this.score_Postdata.data);
		yield return this.W_submit_score;
		try
		{
			if (this.W_submit_score.error == null && this.W_submit_score.isDone)
			{
				this.Response = true;
				NGUITools.SetActive(this.NoticeBoardText, true);
				this.NoticeBoardText.GetComponent<UILabel>().text = "Submit Score Successfully!!!";
				NGUITools.SetActive(this.OkName, true);
			}
			else
			{
				this.Response = true;
				NGUITools.SetActive(this.NoticeBoardText, true);
				this.NoticeBoardText.GetComponent<UILabel>().text = "Please try after sometime...";
				NGUITools.SetActive(this.OkName, true);
			}
		}
		catch (Exception)
		{
			this.Response = true;
			NGUITools.SetActive(this.NoticeBoardText, true);
			this.NoticeBoardText.GetComponent<UILabel>().text = "Please try after sometime...";
			NGUITools.SetActive(this.OkName, true);
			throw;
		}
	}

	/// <summary>
	/// The object's name must contain '_' or words[1] throws. For example, "icon_4" gives IconId
	/// "4" and the sprite "character_4".
	/// </summary>
	private void character_id(GameObject go)
	{
		string[] words = go.name.Split('_');
		this.IconId = words[1];
		this.Character.GetComponent<UISprite>().spriteName = "character_" + this.IconId;
	}

	/// <summary>
	/// Switches to edit mode with the input label pre-filled with the current name.
	/// </summary>
	private void editButtonClick()
	{
		NGUITools.SetActive(this.NameSprite, true);
		NGUITools.SetActive(this.DefaultNameText, false);
		NGUITools.SetActive(this.EditButton, false);
		this.NameText.GetComponent<UILabel>().text = this.NameId;
	}

	private void submitButtonClick()
	{
		
		// The name is read from the input only while that label is active. In fixed-name mode the
		// saved NameId is kept.
		if (NGUITools.GetActive(this.NameText))
		{
			this.NameId = this.NameText.GetComponent<UILabel>().text;
		}
        // Both values are saved even when the check below refuses the submission.
        PlayerPrefs.SetString("NameId", this.NameId);
        PlayerPrefs.SetString("ScoreId", this.ScoreId);
		// A score of "0" or the placeholder name stops here, after saving.
		if (this.ScoreId != "0" && this.NameId != "Enter Name")
		{
			// Hiding the icon list, edit and submit controls keeps the entry from being changed or
			// sent again while the request is pending.
			NGUITools.SetActive(this.IconList, false);
			if (NGUITools.GetActive(this.NameSprite))
			{
				NGUITools.SetActive(this.NameSprite, false);
			}
			NGUITools.SetActive(this.DefaultNameText, true);
			this.DefaultNameText.GetComponent<UILabel>().text = this.NameId;
			if (NGUITools.GetActive(this.EditButton))
			{
				NGUITools.SetActive(this.EditButton, false);
			}
			if (NGUITools.GetActive(this.SubmitButton))
			{
				NGUITools.SetActive(this.SubmitButton, false);
			}
			NGUITools.SetActive(this.NoticeBoardText, true);
			this.NoticeBoardText.GetComponent<UILabel>().text = "Submitting Score...";
			this.score();
		}
	}

	private void closeButtonClick()
	{
		NGUITools.SetActive(this.Panel_Score, false);
		GameObject.Find("BigFoot").transform.GetComponent<Vehicle2D>().SetSubmitScore_Off();
	}

	private void okButtonClick()
	{
		GameObject.Find("BigFoot").transform.GetComponent<Vehicle2D>().SetSubmitScore_Off();
	}

	/// <summary>
	/// Loads the current Vehicle2D.score, stores it and clears the previous result message. The
	/// submit button is re-enabled only in the named branch; otherwise its state is left as it was.
	/// </summary>
	public void SetStart()
	{
		this.ScoreId = Vehicle2D.score.ToString();
        PlayerPrefs.SetString("ScoreId", this.ScoreId);
		this.ScoreText.GetComponent<UILabel>().text = this.ScoreId;
		NGUITools.SetActive(this.NoticeBoardText, false);
		NGUITools.SetActive(this.OkName, false);
		 if (this.NameId != "Enter Name")
		{
			this.DefaultNameText.GetComponent<UILabel>().text = this.NameId;
			NGUITools.SetActive(this.NameSprite, false);
			NGUITools.SetActive(this.SubmitButton, true);
			NGUITools.SetActive(this.EditButton, true);
		}
		 else
		{
			NGUITools.SetActive(this.DefaultNameText, false);
			NGUITools.SetActive(this.EditButton, false);
		}
	}

}
