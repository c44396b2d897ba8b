/*
 * Shows a top-ten score table backed by Firebase Realtime Database and keeps the local player's
 * entry in it. A player without a stored ID is asked for a name, and onGetNameOk creates the ID
 * and writes the entry. A known player has the local best score uploaded on start. A one-off query
 * and a ValueChanged listener both fill leaderItems from the ten highest scores. A second listener
 * over the whole node computes the player's own rank, which is shown when it falls outside the
 * table.
 */
using HT.Common.Unity;
using MIROVIA.Common.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Firebase;
using Firebase.Extensions;
using Firebase.Unity.Editor;
using Firebase.Database;

public class HTLeaderBoard : MonoBehaviour
{
    /// <summary>
    /// Keys for the player's database ID and display name in HTSecuredPlayerPrefs; the best score
    /// itself comes from plain PlayerPrefs under BEST_SCORE.
    /// </summary>
    private static string STR_PLAYER_ID = "PLAYER_ID";
    private static string STR_PLAYER_NAME = "PLAYER_NAME";

    private string playerID;
    private string DBServer = "https://leaderboard-db.example/";
    private string DBName = "TwistBall";

    private DatabaseReference reference;

    public GameObject GetNamePanel;
    public InputField inputName;
    public Button btnGetNameOk, btnGetNameCancel;
    public Button btnClose;

    public LeaderItem itemMe;
    public Transform LeaderBoardTransform;
    public GameObject LeaderItemPrefab;
    /// <summary>
    /// Rows are filled by index from the top-ten result, so this needs at least ten entries once
    /// ten or more players exist.
    /// </summary>
    public LeaderItem[] leaderItems;

    public Text OutText;

    // Use this for initialization
    void Start()
    {
        FirebaseEditorExtensions.SetEditorDatabaseUrl(FirebaseApp.DefaultInstance, DBServer);
        reference = FirebaseDatabase.DefaultInstance.RootReference;
        itemMe.gameObject.SetActive(false);
        playerID = HTSecuredPlayerPrefs.GetString(STR_PLAYER_ID);

        // No stored ID means no entry has been written yet; nothing is uploaded until OK on the
        // name panel creates one.
        if (playerID.Equals(string.Empty))
        {
            btnGetNameCancel.onClick.AddListener(onGetNameCancel);
            GetNamePanel.SetActive(true);
        }
        else
        {
            string userID = HTSecuredPlayerPrefs.GetString(STR_PLAYER_ID);
            string userName = HTSecuredPlayerPrefs.GetString(STR_PLAYER_NAME);
            int score = PlayerPrefs.GetInt("BEST_SCORE");
            User user = new User(userName, score);
            Dictionary<string, System.Object> userValues = user.ToDictionary();
            Dictionary<string, System.Object> childUpdates = new Dictionary<string, System.Object>();
            // Writes name and score under DBName/userID, replacing that child's previous values.
            childUpdates["/" + DBName + "/" + userID] = userValues;
            reference.UpdateChildrenAsync(childUpdates);
            // Shows the player's own row with rank 999 until UpdateUserPosition sets the real rank
            // or hides the row.
            itemMe.Set(999, userName, score);
            itemMe.gameObject.SetActive(true);            
        }

        // LimitToLast(10) on a score ordering returns the ten highest scores, but as a dictionary
        // without order, so they are sorted again below.
        FirebaseDatabase.DefaultInstance.GetReference(DBName).OrderByChild("score").LimitToLast(10).GetValueAsync().ContinueWithOnMainThread(task => {
            if (task.IsFaulted)
            {
                Debug.LogError(task.Exception.Message);
            }
            else if (task.IsCompleted)
            {
                Debug.Log("A");
                DataSnapshot snapshot = task.Result;

                Dictionary<string, System.Object> dict = snapshot.Value as Dictionary<string, System.Object>;
                Debug.Log(snapshot.GetRawJsonValue());
                if (dict == null)
                {
                    return;
                }

                // Descending order puts the highest score first, and that entry gets rank 1; the
                // cast expects each child to be a map holding a score.
                var sortedDict = from entry in dict orderby ((Dictionary<string,System.Object>)entry.Value)["score"] descending select entry;
                int i = 0;
                foreach(KeyValuePair<string, System.Object> pair in sortedDict)
                {
                    Dictionary<string, System.Object> detail = pair.Value as Dictionary<string, System.Object>;
                    
                    ++i;
                    // For scores 90, 70 and 50, leaderItems[0..2] get ranks 1, 2 and 3; rows
                    // beyond the result count keep whatever they showed before.
                    leaderItems[i-1].Set(i, (string) detail["name"], (long) detail["score"]);
                    leaderItems[i-1].gameObject.SetActive(true);
                }
                Debug.Log("A&");
            }
        });

        FirebaseDatabase.DefaultInstance.GetReference(DBName).OrderByChild("score").LimitToLast(10).ValueChanged +=HandleValueChanged;
        Debug.Log("Hey yo!");
        // Listens to the whole node, since the player's rank needs every score and not only the
        // top ten.
        FirebaseDatabase.DefaultInstance.GetReference(DBName).ValueChanged += UpdateUserPosition;

        btnClose.onClick.AddListener(onBtnClose);
    }

    private void onBtnClose()
    {
        SingletonBehaviour<SoundManager>.SharedInstance.PlaySoundButton();
        gameObject.SetActive(false);
    }

    public void onGetNameOk()
    {
        Debug.Log("OK pressed");
        SingletonBehaviour<SoundManager>.SharedInstance.PlaySoundButton();

        GetNamePanel.SetActive(false);
        string userName = inputName.text;
        if (userName.Equals(string.Empty))
        {
            userName = "no name";
        }
        // Push().Key only generates a new unique child key; the entry itself is created by the
        // update below.
        string key = reference.Child(DBName).Push().Key;
        // Setting playerID lets the listeners highlight the new row and stops UpdateUserPosition
        // from reopening the name panel.
        playerID = key;
        HTSecuredPlayerPrefs.SetString(STR_PLAYER_ID, key);
        HTSecuredPlayerPrefs.SetString(STR_PLAYER_NAME, userName);

        int score = PlayerPrefs.GetInt("BEST_SCORE");
        User user = new User(userName, score);
        Dictionary<string, System.Object> userValues = user.ToDictionary();
        Dictionary<string, System.Object> childUpdates = new Dictionary<string, System.Object>();
        childUpdates["/" + DBName + "/" + key] = userValues;
        reference.UpdateChildrenAsync(childUpdates);
    }

    public void onGetNameCancel()
    {
        SingletonBehaviour<SoundManager>.SharedInstance.PlaySoundButton();

        GetNamePanel.SetActive(false);
    }

    /// <summary>
    /// Ranks rows the same way as the one-off query in Start and adds a color per row: green for
    /// the entry whose key equals playerID, blue for the rest.
    /// </summary>
    void HandleValueChanged(object sender, ValueChangedEventArgs args)
    {
        Debug.Log("ok 1");
        if (args.DatabaseError != null)
        {
            Debug.LogError(args.DatabaseError.Message);
            return;
        }
        DataSnapshot snapshot = args.Snapshot;
        Dictionary<string, System.Object> dict = snapshot.Value as Dictionary<string, System.Object>;
        if (dict == null)
        {
            return;
        }

        var sortedDict = from entry in dict orderby ((Dictionary<string, System.Object>)entry.Value)["score"] descending select entry;
        int i = 0;
        foreach (KeyValuePair<string, System.Object> pair in sortedDict)
        {
            Debug.Log(pair.Key);
            Dictionary<string, System.Object> detail = pair.Value as Dictionary<string, System.Object>;

            ++i;
            leaderItems[i - 1].Set(i, (string)detail["name"], (long)detail["score"]);
            leaderItems[i - 1].gameObject.SetActive(true);

            if (pair.Key.Equals(playerID))
            {
                leaderItems[i - 1].gameObject.GetComponent<Image>().color = new Color(0f, 1f, 86f/255f, 1f);
            } else
            {
                leaderItems[i - 1].gameObject.GetComponent<Image>().color = new Color(0f, 128f/255f, 1f, 1f);
            }
        }
        Debug.Log("ok 2");
    }

    /// <summary>
    /// Counts every stored score at or above the local best score to get the player's rank. For
    /// scores 95, 80, 80 and 60 with a best of 80, the rank is 3. Ties count, including the
    /// player's own entry when it holds that score.
    /// </summary>
    void UpdateUserPosition(object sender, ValueChangedEventArgs args)
    {
        Debug.Log("ok a");
        if (args.DatabaseError != null)
        {
            Debug.LogError(args.DatabaseError.Message);
            return;
        }
        DataSnapshot snapshot = args.Snapshot;
        Dictionary<string, System.Object> dict = snapshot.Value as Dictionary<string, System.Object>;

        int bestScore = PlayerPrefs.GetInt("BEST_SCORE");
        int rank = 0;
        if (dict != null)
        {
            foreach (KeyValuePair<string, System.Object> pair in dict)
            {
                Debug.Log(pair.Key);
                Dictionary<string, System.Object> detail = pair.Value as Dictionary<string, System.Object>;
                long uscore = (long) detail["score"];
                if (uscore >= bestScore) ++rank;
            }
        }
        string name = HTSecuredPlayerPrefs.GetString(STR_PLAYER_NAME);

        // This runs on every change to the node, so each listener is removed before it is added,
        // which keeps one of each.
        if (playerID.Equals(string.Empty))
        {
            btnGetNameOk.onClick.RemoveListener(onGetNameOk);
            btnGetNameOk.onClick.AddListener(onGetNameOk);
            btnGetNameCancel.onClick.RemoveListener(onGetNameCancel);
            btnGetNameCancel.onClick.AddListener(onGetNameCancel);
            GetNamePanel.SetActive(true);
        }

        // Ranks 1 to 10 already appear in the table, so the separate row is shown only beyond
        // them; an empty node gives rank 0 and hides it.
        if (rank > 10) {
            itemMe.Set(rank, name, bestScore);
            itemMe.gameObject.SetActive(true);
        } else
        {
            itemMe.gameObject.SetActive(false);
        }

        Debug.Log("ok b");
    }
}

public class LeaderItem : MonoBehaviour
{
    public Text RankText, NameText, ScoreText;

    public LeaderItem()
    {
        
    }

    public void Set(int rank, string name, long score)
    {
        // Concatenating with an empty string turns the numbers into their default text form.
        RankText.text = string.Empty + rank;
        NameText.text = name;
        ScoreText.text = string.Empty + score;
    }
}

public class User
{
    public string username;
    public long score;

    public User()
    {
    }

    public User(string username, long score)
    {
        this.username = username;
        this.score = score;
    }

    public Dictionary<string, System.Object> ToDictionary()
    {
        // The keys name and score match the fields the leaderboard handlers read back from each
        // child.
        return new Dictionary<string, System.Object>
        {
            { "name", username },
            { "score", score }
        };
    }
}
