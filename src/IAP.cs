/*
 * Tracks which floors are unlocked by combining several sources: a JSON purchase record at
 * persistentDataPath/playerInfo.dat, PlayerPrefs keys, an ads unlock and store checks. Load reads
 * the record once per instance, and Save serialises whatever record Load left. IsFloorLocked is
 * the main query, and it maps a zero-based floor number to a product id. Purchase success and fail
 * callbacks are each held as a single delegate.
 */
using UnityEngine;
using System.IO;

public class IAP : MonoBehaviour
{
    [System.Serializable]
    private class PurchaseInfo {
        public int UnlockedFloor1;
        public int UnlockedFloor2;
        public int UnlockedFloor3;
        public int UnlockedFloor4;
        public int UnlockedFloorAll;

        public void SetUnlocked(string id) {
            switch (id) {
                case "unlock_all_floors":
                    UnlockedFloorAll = 1;
                    break;
                case "unlock_1_floor":
                    UnlockedFloor1 = 1;
                    break;
                case "unlock_2_floor":
                    UnlockedFloor2 = 1;
                    break;
                case "unlock_3_floor":
                    UnlockedFloor3 = 1;
                    break;
                case "unlock_4_floor":
                    UnlockedFloor4 = 1;
                    break;
            }
        }
        public bool IsUnlocked(string id) {
            switch (id) {
                case "unlock_all_floors":
                    return UnlockedFloorAll == 1;
                case "unlock_1_floor":
                    return UnlockedFloor1 == 1;
                case "unlock_2_floor":
                    return UnlockedFloor2 == 1;
                case "unlock_3_floor":
                    return UnlockedFloor3 == 1;
                case "unlock_4_floor":
                    return UnlockedFloor4 == 1;
            }
            return false;
        }
    }


	private PurchaseInfo m_PurchaseInfo;
    private bool m_Loaded;

    private ActionDelegate m_PurchaseSuccess;
    private ActionDelegate m_PurchaseFail;

    public static IAP m_Instance;

    public bool m_Amazon;

    void Start() {
		// The last instance to start takes the static slot that IsFloorLocked reads.
		m_Instance = this;
    }

    public void InitializePurchasing() {

        // If we have already connected to Purchasing ...
        if (IsInitialized()) {

			return;
        }

		if(m_Amazon) {
		}
	}


	public bool IsFloorLocked(string id) 
	{
		// The third floor is never locked, whatever is stored.
		if (id == "unlock_3_floor")
			return false;

		Load ();
        // A floor is locked only when no source unlocks it: a store purchase, a saved PlayerPrefs
        // key, the ads unlock or the stored record.
        return !m_Instance.IsBought(id) && !m_Instance.HasSavedKey(id) && !AdsController.m_Instance.IsUnlockedWithAds()  && !m_PurchaseInfo.IsUnlocked(id);
    }

    public bool IsFloorLocked(int floor) {
        // Floors are zero-based: floor 0 becomes unlock_1_floor and floor 3 becomes
        // unlock_4_floor.
        string id = "unlock_" + (floor + 1) + "_floor";
        return IsFloorLocked(id);
    }


	public bool HasInternet() {
		return !(Application.internetReachability == NetworkReachability.NotReachable);
	}

    public void SaveKey(string key){
        Save();
        // HasSavedKey only checks that the key exists; the stored value 1 is never read here.
        PlayerPrefs.SetInt(key, 1);
    }
    public bool HasSavedKey(string key) {
        return PlayerPrefs.HasKey(key);
    }


	public bool IsInitialized() {
        // Only say we are initialized if both the Purchasing references are set.
        return false;
    }


    public bool IsBought(string id) {
        return false;
	}

    public string GetPrice(string id) {
        return string.Empty;
    }
    public decimal GetPriceDecimal(string id) {
        return new decimal();
    }
    public string GetCurrency() {
        return GetCurrency("unlock_all_floors");
    }
    public string GetCurrency(string id) {
        return string.Empty;
    }

    public void AddSuccessEvent(ActionDelegate ad) {
        // Replaces any earlier callback rather than adding to it.
        m_PurchaseSuccess = ad;
    }
    public void AddFailEvent(ActionDelegate ad) {
        m_PurchaseFail = ad;
    }


    public void BuyProductID(string productId) {
        // If Purchasing has been initialized ...
        if (IsInitialized()) {

        }
        // Otherwise ...
        else {
            // ... report the product look-up failure situation  
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

	void SubscribeRuntimePermision ()
	{
		// Writes the record once the runtime permission is granted.
		RuntimePermisions.PermissionRequestCallback += (bool acces) =>{
			if(acces)
				Save();
		};
	}

    public void Save() {
		File.WriteAllText (Application.persistentDataPath + "/playerInfo.dat", JsonUtility.ToJson (m_PurchaseInfo));
	}


	public void Load() {
        // Later calls return at once, so changes to the file after the first load are not read
        // again.
        if (m_Loaded)
			return;
        m_Loaded = true;
        if (File.Exists (Application.persistentDataPath + "/playerInfo.dat")) {
			try {
				m_PurchaseInfo = JsonUtility.FromJson<PurchaseInfo> (File.ReadAllText (Application.persistentDataPath + "/playerInfo.dat"));
			}
			catch (System.ArgumentException) {
				m_PurchaseInfo = null;
			}
			if (m_PurchaseInfo == null)
				m_PurchaseInfo = new PurchaseInfo ();
		} 
		else {
			m_PurchaseInfo = new PurchaseInfo ();
		}
	}
}
