/*
 * Runs a consent dialog whose answer is stored in PlayerPrefs. GDPR is a static list of listeners,
 * and RunCallback calls each one with a result. GDPRDialog.Show either closes at once, if the user
 * chose not to see it again, or shows the platform's view along with permission rows read from a
 * tab-separated file. Yes and No store the answer and close. Close saves the toggle, passes the
 * stored Result to this instance's callback, and destroys the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GDPR {

    /// <summary>
    /// Shared by every AddCallback caller; subscribers are added and never removed here.
    /// </summary>
    static System.Action<bool> Callbacks = null;

    public static void AddCallback(System.Action<bool> cb) {
        Callbacks += cb;
    }

    public static void RunCallback(bool result) {
        if (Callbacks != null) {
            // Each subscriber runs on its own, so an exception in one is logged and the rest still
            // run.
            foreach (System.Delegate subscriber in Callbacks.GetInvocationList()) {
                try {
                    (subscriber as System.Action<bool>)(result);
                }
                catch (System.Exception ex) {
                    Debug.LogException(ex);
                }
            }
        }
    }

}
 
public class GDPRDialog : MonoBehaviour {

    public GameObject iosView;
    public GameObject androidView;
    public Toggle dontShowToggle;
    public GameObject rowPrefab;
    public Transform rowsContent;
    public TextAsset permissionFile;

    const string DontShowAgainStr = "GDPRDialog.DontShowAgain";
    const string ResultStr = "GDPRDialog.Result";

    System.Action<bool> callback;

    /// <summary>
    /// Stored as bool.ToString text, which bool.Parse reads back; with nothing stored it reads
    /// false.
    /// </summary>
    static bool DontShowAgain {
        get {
            return bool.Parse(PlayerPrefs.GetString(DontShowAgainStr, bool.FalseString));
        }
        set {
            PlayerPrefs.SetString(DontShowAgainStr, value.ToString());
        }
    }

    /// <summary>
    /// Saved consent; reads true when nothing has been stored.
    /// </summary>
    static bool Result {
        get {
            return bool.Parse(PlayerPrefs.GetString(ResultStr, bool.TrueString));
        }
        set {
            PlayerPrefs.SetString(ResultStr, value.ToString());
        }
    }

    /// <summary>
    /// Call AddCallback before Show, because Show can close at once and report the stored Result.
    /// </summary>
    public void Show() {

        if (DontShowAgain) {
            Close();
            return;
        }

        // The first showing ticks the toggle; later showings only get here when the saved value is
        // false, so the toggle starts off.
        if (PlayerPrefs.HasKey(DontShowAgainStr)) {
            dontShowToggle.isOn = DontShowAgain;
        }
        else {
            dontShowToggle.isOn = true;
        }
        iosView.SetActive(false);
        androidView.SetActive(false);

        switch (Application.platform) {
            case RuntimePlatform.IPhonePlayer:
                iosView.SetActive(true);
                break;
            case RuntimePlatform.Android:
                androidView.SetActive(true);
                break;
            case RuntimePlatform.WindowsEditor:
                // In the Windows editor one of the two views is picked at random.
                switch (UnityEngine.Random.Range(0, 2)) { 
                    case 0:
                        iosView.SetActive(true);
                        break;
                    case 1:
                        androidView.SetActive(true);
                        break;
                }
                break;
            default:
                // Other platforms skip the dialog and report the stored Result.
                Close();
                break;
        }

        if (permissionFile != null) {
            int permissionIndex = 0;
            string[] lines = permissionFile.text.Trim().Split('\n');
            foreach (string line in lines) {
                string[] cells = line.Trim().Split('\t');
                // Lines with fewer than three tab-separated cells are skipped and extra cells are
                // ignored.
                if (cells != null && cells.Length > 2) {
                    PermissionRow row = Instantiate(rowPrefab).GetComponent<PermissionRow>();
                    row.Set(Format(cells[0]), Format(cells[1]), Format(cells[2]));
                    row.transform.SetParent(rowsContent, false);
                    // Places rows in file order ahead of any children already in rowsContent.
                    row.transform.SetSiblingIndex(permissionIndex);
                    row.gameObject.SetActive(true);
                    permissionIndex++;
                }
            }
        }

        StartCoroutine(RefreshLayout());

    }

    /// <summary>
    /// Hides rowsContent and shows it again over the next frames, after the new rows exist, which
    /// makes Unity rebuild the UI layout for them.
    /// </summary>
    IEnumerator RefreshLayout() {
        yield return 1;
        yield return new WaitForEndOfFrame();
        rowsContent.gameObject.SetActive(false);
        yield return 1;
        yield return new WaitForEndOfFrame();
        rowsContent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Strips surrounding double quotes and turns a backslash followed by n into a real line break.
    /// </summary>
    static string Format(string s) {
        return s.Trim('"').Replace("\\n", "\n");
    }

    public void AddCallback(System.Action<bool> cb) {
        callback += cb;
    }

    /// <summary>
    /// Result is saved before Close, so the callback receives this answer.
    /// </summary>
    public void Yes() {
        Result = true;
        Close();
    }

    public void No() {
        Result = false;
        Close();
    }

    /// <summary>
    /// The toggle is saved whichever button closed the dialog.
    /// </summary>
    void Close() {
        DontShowAgain = dontShowToggle.isOn;
        if (callback != null) {
            callback(Result);
        }
        Destroy(gameObject);
    }

}
