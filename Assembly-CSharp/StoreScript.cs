/*
 * A Unity store screen that builds item rows from a prefab, keeps a cart count per item, and
 * spends or refunds coins saved in PlayerPrefs under "Total_Coins". Start finds the panels, fills
 * the data arrays, instantiates and renames the rows, looks up their labels by the row suffix,
 * writes texts, then hides every panel. Button handlers get the row index by splitting the
 * sender's name at the underscore. TotalCoinStatusValue is the shown balance with the cart cost
 * already taken off, and only BuyButtonClick writes it back to PlayerPrefs. Coin package prices
 * are replaced by saved PRICE_1 to PRICE_6 entries when their product id matches.
 */
using System;
using UnityEngine;

public class StoreScript : MonoBehaviour 
{
	GameObject ScrollView;
	GameObject[] StoreSet;
	GameObject UIRoot;

	/// <summary>
	/// InitArray sets this to 2 before any use; it sets the row count and must not exceed the
	/// two-entry item arrays.
	/// </summary>
	int StoreSetLength = 10;
	/// <summary>
	/// The balance shown to the player: saved coins minus the cost of everything now in the cart.
	/// </summary>
	int TotalCoinStatusValue;
	/// <summary>
	/// Holds the quantity of each item in the cart, not a price; index 0 is Booster and index 1 is
	/// Heart.
	/// </summary>
	int[] TotalPriceArray;
	string[] TitleArray;
	string[] DescriptionArray;
	int[] CoinsTextPriceArray;
	/// <summary>
	/// Each entry is unit cost times cart quantity, recomputed after every quantity change so
	/// refunds and Update stay correct.
	/// </summary>
	int[] CoinsTextTotalArray;

	GameObject TotalCoinStatusPrice;
	GameObject[] title;
	GameObject[] description;
	GameObject[] totalprice;
	GameObject[] coinstextprice;

	GameObject Panel_StoreScreen;
	GameObject Panel_PromtScreen;
	GameObject Panel_CoinsPackageScreen;
	GameObject Panel_TransactionPromptScreen;
	GameObject Panel_TransactionFailedScreen;

	//Arrays needed for packages of coins
	GameObject[] coinsamount;
	GameObject[] coinsamountprice;
	GameObject[] packagetext;

	string[] CoinsAmountArray;
	string[] CoinsAmountPriceArray;
	string[] PackageTextArray;

	GameObject Transactiontext;
	GameObject[] BestDeal;
	GameObject[] BestDealText;
	string[] BestDealTextArray;
	/// <summary>
	/// An entry left false hides the matching BestDeal badge; the shown code creates the array all
	/// false.
	/// </summary>
	bool[] DontShowBestDealOfferArray;

	/// <summary>
	/// Rows are stacked downward from local y 110 in steps of 115, so row 0 sits at 110 and row 1
	/// at -5.
	/// </summary>
	float Initial_y = 110.0f;
	float Difference_y = 115.0f;

	GameObject[] PicImage;
	string[] PicImageArray;
	// Called on Start
	void Start()
	{
		Panel_StoreScreen = GameObject.Find("Panel_StoreScreen");
		Panel_PromtScreen = GameObject.Find("Panel_StorePromptScreen");
		Panel_CoinsPackageScreen = GameObject.Find("Panel_CoinsPackageScreen");
		Panel_TransactionPromptScreen = GameObject.Find("Panel_TransactionPromptScreen");
		Panel_TransactionFailedScreen = GameObject.Find("Panel_TransactionFailedScreen");

		ScrollView = GameObject.Find("StoreBg/Scroll View/StoreSetParent");
		UIRoot = GameObject.Find("UI Root");
		Transactiontext = GameObject.Find("Transactiontext");

		// Order matters: InitArray sets StoreSetLength and the item arrays, RealCoinsSetInit
		// allocates the package arrays that FindDataValues fills, and InitGameObject must rename
		// the prefab children before FindDataValues searches for names like "Title_0".
		InitArray();
		RealCoinsSetInit();
		InitGameObject();

		FindDataValues();
		SetDataValues();
		
		//Showing total coins
		TotalCoinStatusPrice = GameObject.Find("Panel_StoreScreen/Window/TotalCoinStatusPrice");
		// GameObject.Find only returns active objects, so all lookups happen here before the
		// panels are hidden below.
		TotalCoinStatusPrice.GetComponent<UILabel>().text = TotalCoinStatusValue.ToString();

		NGUITools.SetActive(Panel_StoreScreen,false);
		NGUITools.SetActive(Panel_PromtScreen,false);
		NGUITools.SetActive(Panel_CoinsPackageScreen,false);
		NGUITools.SetActive(Panel_TransactionPromptScreen,false);
		NGUITools.SetActive(Panel_TransactionFailedScreen,false);

		// Runs after FindDataValues so the coinsamountprice labels exist to receive any saved
		// prices.
		TestPriceComingFromGoogle();
		for( int i = 0 ; i < 6 ; i ++ )
		{
			if( !DontShowBestDealOfferArray[i] )
			{
				NGUITools.SetActive( BestDeal[i] ,false );
			}
		}
		// In these two scenes the coin package panel opens as soon as the store starts.
		if( Application.loadedLevelName == "StoreScene" || Application.loadedLevelName == "menuScene" )
		{
			NGUITools.SetActive(Panel_CoinsPackageScreen,true);
		}
	}

	void Update()
	{
		// Another script raises the flag after changing the saved coins. The total is then
		// refreshed once, less what is in the cart, and the flag is cleared.
		if(PlayerPrefs.HasKey("Total_Coins") && StoreManagerScript.isOnceUpdateValue)
		{
			StoreManagerScript.isOnceUpdateValue = false;
			TotalCoinStatusValue = PlayerPrefs.GetInt("Total_Coins");
			// Example: 1000 saved coins with 2 hearts at 200 each in the cart shows 600.
			for(int i=0;i<CoinsTextTotalArray.Length;i++)
				TotalCoinStatusValue = TotalCoinStatusValue - CoinsTextTotalArray[i];
			TotalCoinStatusPrice.GetComponent<UILabel>().text = TotalCoinStatusValue.ToString();
		}
	}
	//Initializing arrays
	void InitArray()
	{ 
		//Initializing lengths and total coins status
		StoreSetLength = 2;
		TotalCoinStatusValue = 0;

		if(!PlayerPrefs.HasKey("Total_Coins"))
			PlayerPrefs.SetInt("Total_Coins",TotalCoinStatusValue); //if player prefs dosent have the value , initially initialize it to 0
		else
			TotalCoinStatusValue = PlayerPrefs.GetInt("Total_Coins"); //  else get the total coins from player prefs

		// All quantities start at 0, so the cart totals computed below start at 0 and the shown
		// balance equals the saved coins.
		TotalPriceArray = new int[2];
		
		//Initializing static array values
		TitleArray = new string[2]{"Booster","Heart"};
		
		DescriptionArray = new string[2]{"Get Booster and Boom Away ","Use Heart And Survive More"};
		
		// Booster costs 100 and Heart 200; BuyButtonClick relies on this order to credit
		// totalBoost and Total_Hearts.
		CoinsTextPriceArray = new int[2]{100,200 }; 
		
		PicImageArray  = new string[2]{"1","2"};


		CoinsTextTotalArray = new int[CoinsTextPriceArray.Length];
		for(int i=0;i<CoinsTextPriceArray.Length;i++)
			CoinsTextTotalArray[i] = CoinsTextPriceArray[i]*TotalPriceArray[i];
	}

	void RealCoinsSetInit() //Initializing the coin arrays 
	{ 
		// Index i of these six-entry arrays matches the objects suffixed i+1 in FindDataValues and
		// the product id at index i in TestPriceComingFromGoogle; these default price texts remain
		// unless a saved price matches.
		CoinsAmountArray = new string[6]{"1k","2k","5k","10k","20k","50k"};
		CoinsAmountPriceArray = new string[6]{"$ 0.99","$ 1.99","$ 2.99","$ 3.99","$ 4.99","$ 5.99"};
		PackageTextArray = new string[6]{"STACK OF COINS","PILE OF COINS","WALLET OF COINS","STASH OF COINS","HEAP OF COINS","VAULT OF COINS"};
		BestDealTextArray = new string[6]{" New\nDeal_1"," New\nDeal_2"," New\nDeal_3"," New\nDeal_4"," New\nDeal_5"," New\nDeal_6"};
		coinsamount = new GameObject[6];
		coinsamountprice = new GameObject[6];
		packagetext = new GameObject[6];
		BestDeal = new GameObject[6];
		BestDealText = new GameObject[6];
		DontShowBestDealOfferArray = new bool[6];
	}

	void InitGameObject()
	{
		StoreSet = new GameObject[StoreSetLength];
		for(int i=0;i<StoreSetLength;i++)
		{
			// Each row comes from the Resources prefab, parented under the scroll view with an
			// identity local rotation and unit scale.
			StoreSet[i] = Instantiate(Resources.Load("StorePrefab/SetOfStore"), Vector3.zero , Quaternion.identity ) as GameObject;
			StoreSet[i].gameObject.name = "StoreSet_"+i;
			
			StoreSet[i].transform.parent = ScrollView.transform;
			StoreSet[i].transform.localPosition = new Vector3(0,Initial_y,0);
			StoreSet[i].transform.localRotation = Quaternion.Euler(0,0,0);
			StoreSet[i].transform.localScale = new Vector3(1,1,1);

			var texts = StoreSet[i].GetComponentsInChildren<UILabel>();
			var sprites = StoreSet[i].GetComponentsInChildren<UISprite>();
			var Button = StoreSet[i].GetComponentsInChildren<UIButtonMessage>();

			// Appending "_i" to each label and sprite name makes names such as "Title_1" unique
			// per row, which FindDataValues looks up and the click handlers split to get the row
			// index.
			for(int j=0;j<texts.Length;j++)
				texts[j].transform.name = texts[j].transform.name +"_"+i;

			for(int j=0;j<sprites.Length;j++)
				sprites[j].transform.name = sprites[j].transform.name +"_"+i;

			// Row buttons send their click messages to the UI Root object.
			for(int j=0;j<Button.Length;j++)
				Button[j].target = UIRoot;

			// Moves the next row 115 units lower.
			Initial_y = Initial_y - Difference_y;

		}
	}
	void FindDataValues()
	{
		title = new GameObject[StoreSetLength];
		description = new GameObject[StoreSetLength];
		totalprice = new GameObject[StoreSetLength];
		coinstextprice = new GameObject[StoreSetLength];
		PicImage = new GameObject[StoreSetLength];

		for(int i=0;i<StoreSetLength;i++)
		{
			title[i] = GameObject.Find("Title_"+i);
			description[i] = GameObject.Find("DescriptionText_"+i);
			totalprice[i] = GameObject.Find("TotalPrice_"+i);
			coinstextprice[i] = GameObject.Find("CoinsTextPrice_"+i);
			PicImage[i] = GameObject.Find("PicUpperImage_"+i);
		}

		// Package objects are numbered from 1 in their names, so index 0 finds "CoinsAmount_1".
		for(int i=0;i<6;i++)
		{
			coinsamount[i] = GameObject.Find("CoinsAmount_"+(i+1));
			coinsamountprice[i] = GameObject.Find("CoinsPrice_"+(i+1));
			packagetext[i] = GameObject.Find("PackageText_"+(i+1));
			BestDeal[i] = GameObject.Find("BestDeal_"+(i+1));
			BestDealText[i] = GameObject.Find("BestDealText_"+(i+1));
		}
	}
	
	void SetDataValues() 
	{
		for(int i=0;i<StoreSetLength;i++)
		{
			title[i].GetComponent<UILabel>().text = TitleArray[i];
			description[i].GetComponent<UILabel>().text = DescriptionArray[i];
			totalprice[i].GetComponent<UILabel>().text = TotalPriceArray[i].ToString();
			// Label format, e.g. one heart at 200 in a cart of 3 reads "200 x 3 = 600".
			coinstextprice[i].GetComponent<UILabel>().text = CoinsTextPriceArray[i]+" x "+ TotalPriceArray[i].ToString()+" = "+CoinsTextTotalArray[i];
			PicImage[i].GetComponent<UISprite>().spriteName = PicImageArray[i];
		}

		for(int i=0;i<6;i++)
		{
			coinsamount[i].GetComponent<UILabel>().text = CoinsAmountArray[i];
			coinsamountprice[i].GetComponent<UILabel>().text = CoinsAmountPriceArray[i];
			packagetext[i].GetComponent<UILabel>().text = PackageTextArray[i];
			BestDealText[i].GetComponent<UILabel>().text = BestDealTextArray[i];
		}
	}
	
	/// <summary>
	/// A sender named like "X_1" gives index 1; a name without an underscore or with a non-numeric
	/// part after it throws.
	/// </summary>
	void NegativeButtonClick(GameObject negative)
	{
		 string negative_name = negative.name;
		 string[] SeparatedString = negative_name.Split('_');
		 int index = Convert.ToInt32(SeparatedString[1]);
		
		// Only a positive quantity is reduced, so it never drops below zero; one unit cost is
		// refunded to the shown balance.
		if(TotalPriceArray[index] > 0)
		{
			TotalCoinStatusValue = TotalCoinStatusValue + CoinsTextPriceArray[index];
			TotalCoinStatusPrice.GetComponent<UILabel>().text = TotalCoinStatusValue.ToString();
			
			TotalPriceArray[index] = TotalPriceArray[index] - 1;
			CoinsTextTotalArray[index] = CoinsTextPriceArray[index]*TotalPriceArray[index];
			
			coinstextprice[index].GetComponent<UILabel>().text = CoinsTextPriceArray[index]+" x "+ TotalPriceArray[index].ToString()+" = "+CoinsTextTotalArray[index];
			totalprice[index].GetComponent<UILabel>().text = TotalPriceArray[index].ToString();
		}
	}

	/// <summary>
	/// No balance check here: with 150 coins, adding a heart shows -50, and BuyButtonClick then
	/// refuses the purchase.
	/// </summary>
	void PlusButtonClick(GameObject plus)
	{
		 string plus_name = plus.name;
		 string[] SeparatedString = plus_name.Split('_');
		 int index = Convert.ToInt32(SeparatedString[1]);

		TotalCoinStatusValue = TotalCoinStatusValue - CoinsTextPriceArray[index];
		TotalCoinStatusPrice.GetComponent<UILabel>().text = TotalCoinStatusValue.ToString();
		
		TotalPriceArray[index] = TotalPriceArray[index] + 1;
		CoinsTextTotalArray[index] = CoinsTextPriceArray[index]*TotalPriceArray[index];
		
		coinstextprice[index].GetComponent<UILabel>().text = CoinsTextPriceArray[index]+" x "+ TotalPriceArray[index].ToString()+" = "+CoinsTextTotalArray[index];
		totalprice[index].GetComponent<UILabel>().text = TotalPriceArray[index].ToString();
	}
	
	/// <summary>
	/// Three outcomes: empty row asks to add items, non-negative balance completes the purchase,
	/// negative balance opens the prompt panel.
	/// </summary>
	void BuyButtonClick(GameObject buy)
	{
		 string buy_name = buy.name;
		 string[] SeparatedString = buy_name.Split('_');
		 int index = Convert.ToInt32(SeparatedString[1]);
		
		// Only the pressed row's quantity is checked; other rows in the cart do not count for this
		// test.
		if(TotalPriceArray[index] == 0)
		{
			NGUITools.SetActive(Panel_TransactionPromptScreen,true);
			Transactiontext.GetComponent<UILabel>().text  = "Add item to your\ncart first.";
		}
		else if(TotalCoinStatusValue >=0)
		{
			NGUITools.SetActive(Panel_TransactionPromptScreen,true);
			Transactiontext.GetComponent<UILabel>().text  = "Items Bought\nsuccessfully.";
			
			// Index 0 credits the boost count; every other index credits Total_Hearts with the
			// quantity at index 1; each quantity is then cleared.
			for(int i=0;i<TotalPriceArray.Length;i++)
			{
				if(i==0)
				{
					PlayerPrefs.SetInt("totalBoost", PlayerPrefs.GetInt("totalBoost") + TotalPriceArray[0]);
				}else{
					PlayerPrefs.SetInt("Total_Hearts", PlayerPrefs.GetInt("Total_Hearts") + TotalPriceArray[1]);

				}
				TotalPriceArray[i] = 0;
				totalprice[i].GetComponent<UILabel>().text = TotalPriceArray[i].ToString();
			}
			
			for(int i=0;i<CoinsTextPriceArray.Length;i++)
			{
				CoinsTextTotalArray[i] = CoinsTextPriceArray[i]*TotalPriceArray[i];
				coinstextprice[i].GetComponent<UILabel>().text = CoinsTextPriceArray[i]+" x "+ TotalPriceArray[i].ToString()+" = "+CoinsTextTotalArray[i];
			}
			
			// Saves the already reduced balance, committing the spend; 1000 coins with 2 hearts
			// saves 600.
			PlayerPrefs.SetInt("Total_Coins",TotalCoinStatusValue);
			
			if(PlayerPrefs.HasKey("Total_Coins"))
			{
				TotalCoinStatusValue = PlayerPrefs.GetInt("Total_Coins");
				TotalCoinStatusPrice.GetComponent<UILabel>().text = TotalCoinStatusValue.ToString();
			}
		}
		else
		{
			// From this prompt, OnYesbuttonClick opens the coin packages and OnNobuttonClick
			// empties the cart.
			NGUITools.SetActive(Panel_PromtScreen,true);
		}
	}

	void moreCoinsClick()
	{
		// Opens the item store panel.
		NGUITools.SetActive(Panel_StoreScreen,true);
	}

	void BuyCoinsButtonClick()
	{
		NGUITools.SetActive(Panel_CoinsPackageScreen,true);
		// Reapplies saved prices each time the package panel opens.
		TestPriceComingFromGoogle();
		for( int i = 0 ; i < 6 ; i ++ )
		{
			if( !DontShowBestDealOfferArray[i] )
			{
				NGUITools.SetActive( BestDeal[i] ,false );
			}
		}
	}

	void OnYesbuttonClick()
	{
		NGUITools.SetActive(Panel_PromtScreen,false);
		NGUITools.SetActive(Panel_CoinsPackageScreen,true);
		for( int i = 0 ; i < 6 ; i ++ )
		{
			if( !DontShowBestDealOfferArray[i] )
			{
				NGUITools.SetActive( BestDeal[i] ,false );
			}
		}
	}

	/// <summary>
	/// Empties the cart and reloads the saved total, which never had the cart cost taken off, so
	/// the balance is restored.
	/// </summary>
	void OnNobuttonClick()
	{
		NGUITools.SetActive(Panel_PromtScreen,false);
		for(int i=0;i<TotalPriceArray.Length;i++)
		{
			TotalPriceArray[i] = 0;
			totalprice[i].GetComponent<UILabel>().text = TotalPriceArray[i].ToString();
		}
		
		for(int i=0;i<CoinsTextPriceArray.Length;i++)
		{
			CoinsTextTotalArray[i] = CoinsTextPriceArray[i]*TotalPriceArray[i];
			coinstextprice[i].GetComponent<UILabel>().text = CoinsTextPriceArray[i]+" x "+ TotalPriceArray[i].ToString()+" = "+CoinsTextTotalArray[i];
		}
		
		if(PlayerPrefs.HasKey("Total_Coins"))
		{
			TotalCoinStatusValue = PlayerPrefs.GetInt("Total_Coins");
			TotalCoinStatusPrice.GetComponent<UILabel>().text = TotalCoinStatusValue.ToString();
		}
	}

	void OnCoinsCloseButtonClick()
	{
		// In the store scene closing returns to the menu scene; elsewhere it only hides the
		// package panel.
		if(Application.loadedLevelName == "StoreScene") //Check for scene store
		{
			Application.LoadLevel("menuScene");
		}else 
		{
			NGUITools.SetActive(Panel_CoinsPackageScreen,false);
		}
	}
	void OnOkbuttonClick()
	{
		NGUITools.SetActive(Panel_TransactionPromptScreen,false);
	}
	
	void OnBackbuttonClick()
	{
		// Each row's cart cost is added back before it is recomputed as zero, so the balance
		// returns to its pre-cart value without reading PlayerPrefs.
		for(int i=0;i<TotalPriceArray.Length;i++)
		{
			TotalCoinStatusValue = TotalCoinStatusValue + CoinsTextTotalArray[i];
			TotalPriceArray[i] = 0;
			CoinsTextTotalArray[i] = CoinsTextPriceArray[i]*TotalPriceArray[i];
			totalprice[i].GetComponent<UILabel>().text = TotalPriceArray[i].ToString();
			coinstextprice[i].GetComponent<UILabel>().text = CoinsTextPriceArray[i]+" x "+ TotalPriceArray[i].ToString()+" = "+CoinsTextTotalArray[i];
		}
		TotalCoinStatusPrice.GetComponent<UILabel>().text = TotalCoinStatusValue.ToString();
		NGUITools.SetActive(Panel_TransactionFailedScreen,false);
		NGUITools.SetActive(Panel_TransactionPromptScreen,false);
		NGUITools.SetActive(Panel_CoinsPackageScreen,false);
		NGUITools.SetActive(Panel_PromtScreen,false);
		NGUITools.SetActive(Panel_StoreScreen,false);

		// Needs an active object named BigFoot with a Vehicle2D component; if Find returns null
		// the call throws.
		var player = GameObject.Find("BigFoot");
        player.transform.GetComponent<Vehicle2D>().AfterBuy();

	}
	
	
	/// <summary>
	/// Shows the transaction failed panel, which OnFailedOkbuttonClick and OnBackbuttonClick hide.
	/// </summary>
	void FailedScreenEnable()
	{
		NGUITools.SetActive(Panel_TransactionFailedScreen,true);
	}
	
	void OnFailedOkbuttonClick()
	{
		NGUITools.SetActive(Panel_TransactionFailedScreen,false);
	}

	/// <summary>
	/// For each package, every saved PRICE_1 to PRICE_6 entry is read as a price and product id;
	/// when the id contains the package's id, its label shows that price, and the last matching
	/// entry wins.
	/// </summary>
	void TestPriceComingFromGoogle()
	{
		string[] link = new string[ 6 ]{ 
			"com.veldeno.games.hillclimbracing1000coins",
			"com.veldeno.games.hillclimbracing2000coins",
			"com.veldeno.games.hillclimbracing5000coins",
			"com.veldeno.games.hillclimbracing10000coins",
			"com.veldeno.games.hillclimbracing20000coins",
			"com.veldeno.games.hillclimbracing50000coins"
		};
		
		for( int i = 0 ; i < 6 ; i ++ )
		{
			for( int j = 0 ; j < link.Length ; j ++ )
			{
				if( PlayerPrefs.HasKey( "PRICE_" + (j+1).ToString() ) )
				{
					
					string value = PlayerPrefs.GetString( "PRICE_" + (j+1).ToString() );
					// A saved value without this separator splits into one part, and reading the
					// second part below throws.
					value = value.Replace(" //// " , "|" );

					string[] SeparatedString = value.Split('|');

					if( SeparatedString[1].Contains(link[i]) || SeparatedString[1].Equals(link[i]))
					{
						CoinsAmountPriceArray[i] = SeparatedString[0];
						coinsamountprice[i].GetComponent<UILabel>().text = CoinsAmountPriceArray[i];
					}
					
				}
			}
		}
	}
}
