/*
 * Credits in-game coins for purchases that arrive as a product-id string under the PlayerPrefs key
 * "ProductID". Each frame Update calls CheckResponse, which reads that key and hands the id to
 * SetPurchaseID. SetPurchaseID matches the id against six product strings and adds the matching
 * amount both to the running purchase total "TotalCoinStatusValue" and to the spendable
 * "Total_Coins". After a successful match the key is deleted, so each purchase is credited once.
 * The object survives scene loads, so a pending purchase is picked up whatever scene is active.
 */
using UnityEngine;
using System; 

public class StoreManagerScript : MonoBehaviour
{	
    /// <summary>
    /// Overwritten from "ProductID" on every read, so its starting value only matters before the
    /// first read.
    /// </summary>
    private string PurchaseId = "NA";
    /// <summary>
    /// Parallel to ItemsPrice: the product id at index i is credited with the coin amount at the
    /// same index i.
    /// </summary>
    private string[] Items;	
    private int[] ItemsPrice;	
    /// <summary>
    /// Static so other scripts can see that coins were just credited; this class only ever sets it
    /// to true.
    /// </summary>
    public static bool isOnceUpdateValue = false;
    /// <summary>
    /// Scratch copy of the stored purchase total, reloaded at the start of each match attempt.
    /// </summary>
    private int TotalCoinStatusValue;
    void Start()
    {
        // Keeps the object alive across scene loads so polling does not stop when the scene
        // changes.
        DontDestroyOnLoad(gameObject);
        Items = new string[]{"com.veldeno.games.hillclimbracing1000coins", "com.veldeno.games.hillclimbracing2000coins", "com.veldeno.games.hillclimbracing5000coins", "com.veldeno.games.hillclimbracing10000coins", "com.veldeno.games.hillclimbracing20000coins", "com.veldeno.games.hillclimbracing50000coins"};
        ItemsPrice = new int[]{1000, 2000, 5000, 10000, 20000, 50000};
    	// Seeds the purchase total so later reads start from 0.
    	if (!PlayerPrefs.HasKey("TotalCoinStatusValue"))
        {
            PlayerPrefs.SetInt("TotalCoinStatusValue", 0);
        }
    }
	
	void Update () 
	{
		//something returned, let's check it
		if(!CheckResponse())
			CheckResponse();
    }

    /// <summary>
    /// Returns true whenever a "ProductID" key exists, matched or not; false only when no key is
    /// pending.
    /// </summary>
    bool CheckResponse()
    {        
        if (PlayerPrefs.HasKey("ProductID"))
        {
            PurchaseId = PlayerPrefs.GetString("ProductID");

            // The key is removed only after a successful credit; an id matching no product stays
            // stored and is re-read and re-checked every frame.
            if(SetPurchaseID())
            {                
                PlayerPrefs.DeleteKey("ProductID");
                PurchaseId = "N.A.";
            }
                           
            return true;
        }

        return false;
    }

    /// <summary>
    /// Tests the products in array order and credits only the first match; Contains also accepts
    /// ids that merely embed a product string.
    /// </summary>
    bool SetPurchaseID()
    {
        // Reset so that, if the total key is missing, the sum starts from 0 rather than from a
        // value left by an earlier purchase.
        TotalCoinStatusValue = 0;
        if (PurchaseId.Contains(Items[0]) || PurchaseId.Equals(Items[0]))
        {	
            // The price goes through a per-product key and is read back: with a stored total of
            // 3000, this branch writes "1K" = 1000, sets the total to 4000 and raises
            // "Total_Coins" by 1000.
            PlayerPrefs.SetInt("1K", ItemsPrice[0]);
            if (PlayerPrefs.HasKey("TotalCoinStatusValue"))
            {
                TotalCoinStatusValue = PlayerPrefs.GetInt("TotalCoinStatusValue");
            }

            PlayerPrefs.SetInt("TotalCoinStatusValue", TotalCoinStatusValue + PlayerPrefs.GetInt("1K"));

            // A missing "Total_Coins" key reads as 0, so the first purchase starts the balance at
            // the bought amount.
            PlayerPrefs.SetInt("Total_Coins", PlayerPrefs.GetInt("Total_Coins") + PlayerPrefs.GetInt("1K"));

            isOnceUpdateValue = true;

            return true;
        }


        else if (PurchaseId.Contains(Items[1]) || PurchaseId.Equals(Items[1]))
        {
            // Same steps as the first branch, with 2000 coins under key "2K".
            PlayerPrefs.SetInt("2K", ItemsPrice[1]);

            if (PlayerPrefs.HasKey("TotalCoinStatusValue"))
            {
                TotalCoinStatusValue = PlayerPrefs.GetInt("TotalCoinStatusValue");
            }

            PlayerPrefs.SetInt("TotalCoinStatusValue", TotalCoinStatusValue + PlayerPrefs.GetInt("2K"));
            PlayerPrefs.SetInt("Total_Coins", PlayerPrefs.GetInt("Total_Coins") + PlayerPrefs.GetInt("2K"));

            isOnceUpdateValue = true;
            return true;
        }

        else if (PurchaseId.Contains(Items[2]) || PurchaseId.Equals(Items[2]))
        {
            // Same steps, with 5000 coins under key "5K".
            PlayerPrefs.SetInt("5K", ItemsPrice[2]);

            if (PlayerPrefs.HasKey("TotalCoinStatusValue"))
            {
                TotalCoinStatusValue = PlayerPrefs.GetInt("TotalCoinStatusValue");
            }

            PlayerPrefs.SetInt("TotalCoinStatusValue", TotalCoinStatusValue + PlayerPrefs.GetInt("5K"));
           
			PlayerPrefs.SetInt("Total_Coins", PlayerPrefs.GetInt("Total_Coins") + PlayerPrefs.GetInt("5K"));
			
            isOnceUpdateValue = true;
            return true;
        }

        else if (PurchaseId.Contains(Items[3]) || PurchaseId.Equals(Items[3]))
        {
           PlayerPrefs.SetInt("10K", ItemsPrice[3]);

            if (PlayerPrefs.HasKey("TotalCoinStatusValue"))
            {
                TotalCoinStatusValue = PlayerPrefs.GetInt("TotalCoinStatusValue");
            }

            PlayerPrefs.SetInt("TotalCoinStatusValue", TotalCoinStatusValue + PlayerPrefs.GetInt("10K"));
            
			PlayerPrefs.SetInt("Total_Coins", PlayerPrefs.GetInt("Total_Coins") + PlayerPrefs.GetInt("10K"));
			
            isOnceUpdateValue = true;
            return true;
        }

        else if (PurchaseId.Contains(Items[4]) || PurchaseId.Equals(Items[4]))
        {
           PlayerPrefs.SetInt("20K", ItemsPrice[4]);

            if (PlayerPrefs.HasKey("TotalCoinStatusValue"))
            {
                TotalCoinStatusValue = PlayerPrefs.GetInt("TotalCoinStatusValue");
            }

            PlayerPrefs.SetInt("TotalCoinStatusValue", TotalCoinStatusValue + PlayerPrefs.GetInt("20K"));
			PlayerPrefs.SetInt("Total_Coins", PlayerPrefs.GetInt("Total_Coins") + PlayerPrefs.GetInt("20K"));
           
		    isOnceUpdateValue = true;
            return true;
        }

        else if (PurchaseId.Contains(Items[5]) || PurchaseId.Equals(Items[5]))
        {
           // Last product: 50000 coins under key "50K".
           PlayerPrefs.SetInt("50K", ItemsPrice[5]);

            if (PlayerPrefs.HasKey("TotalCoinStatusValue"))
            {
                TotalCoinStatusValue = PlayerPrefs.GetInt("TotalCoinStatusValue");
            }

            PlayerPrefs.SetInt("TotalCoinStatusValue", TotalCoinStatusValue + PlayerPrefs.GetInt("50K"));
            
			PlayerPrefs.SetInt("Total_Coins", PlayerPrefs.GetInt("Total_Coins") + PlayerPrefs.GetInt("50K"));
			
            isOnceUpdateValue = true;

		return true;
        }
        // No product matched, so the caller keeps the "ProductID" key.
        return false;
    }

    /// <summary>
    /// Removes at most one per-product price key: the first present in the order 1K, 2K, 5K, 10K,
    /// 20K, 50K.
    /// </summary>
    void DeleteID(string pID)
    {
        if (PlayerPrefs.HasKey("1K"))
        {
            PlayerPrefs.DeleteKey("1K");
        }
        else
            if (PlayerPrefs.HasKey("2K"))
        {
            PlayerPrefs.DeleteKey("2K");
        }
        else
            if (PlayerPrefs.HasKey("5K"))
        {
            PlayerPrefs.DeleteKey("5K");
        }
        else
            if (PlayerPrefs.HasKey("10K"))
        {
            PlayerPrefs.DeleteKey("10K");
        }
        else
			if (PlayerPrefs.HasKey("20K"))
        {
			PlayerPrefs.DeleteKey("20K");
        }
        else
			if (PlayerPrefs.HasKey("50K"))
        {
			PlayerPrefs.DeleteKey("50K");
        }
    }
}
