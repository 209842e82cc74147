/*
 * Fills static string tables of HP and money for 2200 locations in Awake, so readers such as Enemy
 * must run later. The first twelve entries are fixed. The rest grow geometrically from the last
 * normal value. Each index where i%5 is 4, a boss location, takes a larger one-off multiple that
 * does not feed the chain.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
 

public class EnemyStat : MonoBehaviour {

	public static ObscuredString[] HP = new ObscuredString[2200];

    public static ObscuredString[] Money = new ObscuredString[2200];
	
	void Awake() {


		HP[0]="10";
		HP[1]="28";
		HP[2]="46";
		HP[3]="71";
		HP[4]="1056";
		HP[5]="155";
		HP[6]="228";
		HP[7]="339";
		HP[8]="510";
		HP[9]="7772";
		HP[10]="1200";
		HP[11]="1870";
		
		
		Money[0]="1";
		Money[1]="2";
		Money[2]="4";
		Money[3]="5";
		
		Money[4]="71";
		Money[5]="11";
		Money[6]="16";
		Money[7]="23";
		Money[8]="34";
		Money[9]="519";
		Money[10]="80";
		Money[11]="125";


		// last and lastM hold the previous normal HP and money. A boss slot uses the large factor
		// for its own entry but advances them by the normal factor only. For example, HP[12] is
		// ceil(1870*1.565) = 2927 and HP[13] is 4581. HP[14] is ceil(4581*15.565) = 71304, and
		// last becomes 7170.
		double count=0;
		double last=1870;
		double countM=0;
		double lastM=125;
		for(int i=12;i<140;i++)
		{
			if(i%5==4)
			{
				count=Math.Ceiling(last*15.565f);
				HP[i]=count.ToString();
				count=Math.Ceiling(last*1.565f);
				last=count;
				countM=Math.Ceiling(lastM*15.57f);
				Money[i]=countM.ToString();
				countM=Math.Ceiling(lastM*1.57f);
				lastM=countM;
			}
			else{
				count=Math.Ceiling(last*1.565f);
				last=count;
				HP[i]=count.ToString();
				countM=Math.Ceiling(lastM*1.57f);
				lastM=countM;
				Money[i]=countM.ToString();
			}
		}


		// The growth factor drops to 1.45 here and to 1.4 from index 400.
		for(int i=140;i<400;i++)
		{
			if(i%5==4)
			{
				count=Math.Ceiling(last*14.5);
				
				HP[i]=count.ToString();
				count=Math.Ceiling(last*1.45f);
				last=count;
				countM=Math.Ceiling(lastM*14.5f);
				
				Money[i]=countM.ToString();
				countM=Math.Ceiling(lastM*1.45f);
				lastM=countM;
			}
			else{
				count=Math.Ceiling(last*1.45f);
				last=count;
				HP[i]=count.ToString();
				countM=Math.Ceiling(lastM*1.45f);
				lastM=countM;
				Money[i]=countM.ToString();
			}
		}
		for(int i=400;i<2200;i++)
		{
			if(i%5==4)
			{
				count=Math.Ceiling(last*14.0);
				
				HP[i]=count.ToString();
				count=Math.Ceiling(last*1.4f);
				last=count;
				countM=Math.Ceiling(lastM*14.0f);
				
				Money[i]=countM.ToString();
				countM=Math.Ceiling(lastM*1.4f);
				lastM=countM;
			}
			else{
				count=Math.Ceiling(last*1.4f);
				last=count;
				HP[i]=count.ToString();
				countM=Math.Ceiling(lastM*1.4f);
				lastM=countM;
				Money[i]=countM.ToString();
			}
		}




	}
	
	void Start () {
		Resources.UnloadUnusedAssets();
	}
}
