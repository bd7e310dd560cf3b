using System;
using UnityEngine;

/// <summary>
/// Fills up to 30 ranking rows from a '|'-separated string of "name,kills,deaths" records and shows
/// the player's own rank.
/// </summary>
public class BillboardUIControl : MonoBehaviour {
   public UILabel lab_myRank; //我的排名
   public GameObject panel_mainMenu;
   public GameObject panel_billboard;
   public GameObject[] billboardItems;
   public UILabel[] lab_playerNames;
   public UILabel[] lab_kills;
   public UILabel[] lab_deaths;
	// Use this for initialization
    private void Start() {
       // Clears the rows so no placeholder text shows before data arrives; assumes the label
       // arrays are at least as long as billboardItems.
       for (int i = 0; i < billboardItems.Length; i++) {
          lab_playerNames[i].text = string.Empty;
          lab_kills[i].text = string.Empty;
          lab_deaths[i].text = string.Empty;
       }
    }
	
	// Update is called once per frame
    private void Update() {
	  
   }
   
   public void clickBillboardBackToMenu() {
      panel_billboard.SetActive(false);
      panel_mainMenu.SetActive(true);
      AdmobInU3D.instance.show_myself();
   }
   
   public void setBillboardData(string billboardData, int myRank) {
      // An empty string still splits into one empty record, so the row code below must cope with a
      // missing comma. The rows are emptied first, so a shorter list leaves none of the last one.
      Start();
      string[] records = billboardData.Split(new char[]{'|'}); //用|分隔开来获取排名数据
	  
      for (int i = 0; i < records.Length; i++) {
         // Only 30 rows are filled; records beyond that are dropped.
         if (i >= 30) {
            break;
         }
         // A record without three comma-separated fields leaves its row empty.
         string[] fields = records[i].Split(new char[]{','});
         if (fields.Length < 3) {
            continue;
         }
         lab_playerNames[i].text = fields[0].Trim();
         lab_kills[i].text = fields[1].Trim();
         lab_deaths[i].text = fields[2].Trim();
      }
      // Zero or a negative rank means the player is unranked.
      if (myRank <= 0) {
         lab_myRank.text = "您的排名:暂无";
      }
      else {
         lab_myRank.text = "您的排名:"+ myRank;
      }
   }
}
