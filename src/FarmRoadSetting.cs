/*
 * Holds a fixed graph of farm road corners and picks random routes over it. A static table of
 * corners, each stored at the index equal to its id, lists the neighbouring corners and, at the
 * same positions, the road ids that lead to them. A walker starts from GetFirstCorner,
 * GetParadeFirstCorner or GetOutCorner, then calls GetNextCorner again and again, passing each
 * returned corner back in. Each step returns a fresh copy of the chosen corner with three values
 * filled in: the road taken, a quadrant direction and an absolute slope toward it.
 */
using UnityEngine;
using System.Collections.Generic ;

public class FarmRoadSetting {

	/// <summary>
	/// One corner node: nextCorner[i] is reached over road connectRoad[i], so both arrays must keep
	/// the same length and order. The real* fields are set only on copies made by GetNextCorner.
	/// </summary>
	public class CornerSettingBase{

		public int id;
		public bool isOut ;
		public int[] nextCorner ;
		public int[] connectRoad ;
		public Vector2 conerCenter ;


		public int realNextCornerDirection ;
		public float realNextCornerPositionRatio ;
		public int realWalkRoadId ;
	}

	/// <summary>
	/// Cache of the isOut corners, built on the first GetOutCorner call and reused after that.
	/// </summary>
	static List<CornerSettingBase> GetOutCorner_temp;

	/// <summary>
	/// Scratch values reused by GetNextCorner; each call overwrites them.
	/// </summary>
	static CornerSettingBase returnCorner,baseCorner;
	static int randKey ;
	/// <summary>
	/// Entry order must match id, because GetNextCorner looks neighbours up by index. The first
	/// entry leaves id at its default of 0, and corners 6 to 9 are the isOut ones.
	/// </summary>
	static CornerSettingBase[] cornerSetting = new CornerSettingBase[]{
		new CornerSettingBase{
			nextCorner = new int[4]{1,2,4,6},
			connectRoad = new int[4]{0,2,3,1},
			conerCenter = new Vector2 (-557,578),
		},

		new CornerSettingBase{
			id = 1,
			nextCorner = new int[4]{0,3,7,8},
			connectRoad = new int[4]{0,6,4,5},
			conerCenter = new Vector2 (1476,1635),
		},

		new CornerSettingBase{
			id = 2,
			nextCorner = new int[3]{0,10,9},
			connectRoad = new int[3]{2,7,8},
			conerCenter = new Vector2 (1964,-656),
		},

		new CornerSettingBase{
			id = 3,
			nextCorner = new int[1]{1},
			connectRoad = new int[1]{6},
			conerCenter = new Vector2 (2605,1063),
		},

		new CornerSettingBase{
			id = 4,
			nextCorner = new int[1]{0},
			connectRoad = new int[1]{3},
			conerCenter = new Vector2 (-3194,-746),
		},

		new CornerSettingBase{
			id = 5,
			nextCorner = new int[2]{12,19},
			connectRoad = new int[2]{11,18},
			conerCenter = new Vector2 (-1090,-2235),
		},

		new CornerSettingBase{
			id = 6,
			isOut = true,
			nextCorner = new int[1]{0},
			connectRoad = new int[1]{1},
			conerCenter = new Vector2 (-3505,2006),
		},

		new CornerSettingBase{
			id = 7,
			isOut = true,
			nextCorner = new int[1]{1},
			connectRoad = new int[1]{4},
			conerCenter = new Vector2 (-1132,2918),
		},

		new CornerSettingBase{
			id = 8,
			isOut = true,
			nextCorner = new int[1]{1},
			connectRoad = new int[1]{5},
			conerCenter = new Vector2 (3450,2625),
		},

		new CornerSettingBase{
			id = 9,
			isOut = true,
			nextCorner = new int[1]{2},
			connectRoad = new int[1]{8},
			conerCenter = new Vector2 (3450,-1407),
		},


		new CornerSettingBase{
			id = 10,
			nextCorner = new int[4]{2,11,13,14},
			connectRoad = new int[4]{7,9,12,13},
			conerCenter = new Vector2 (1276,-1052),
		},

		new CornerSettingBase{
			id = 11,
			nextCorner = new int[4]{10,12,15,16},
			connectRoad = new int[4]{9,10,14,15},
			conerCenter = new Vector2 (493,-1436),
		},

		new CornerSettingBase{
			id = 12,
			nextCorner = new int[4]{11,5,17,18},
			connectRoad = new int[4]{10,11,16,17},
			conerCenter = new Vector2 (-253,-1813),
		},

		new CornerSettingBase{
			id = 13,
			nextCorner = new int[1]{10},
			connectRoad = new int[1]{12},
			conerCenter = new Vector2 (383,-613),
		},

		new CornerSettingBase{
			id = 14,
			nextCorner = new int[1]{10},
			connectRoad = new int[1]{13},
			conerCenter = new Vector2 (2969,-1883),
		},

		new CornerSettingBase{
			id = 15,
			nextCorner = new int[1]{11},
			connectRoad = new int[1]{14},
			conerCenter = new Vector2 (-387,-997),
		},

		new CornerSettingBase{
			id = 16,
			nextCorner = new int[1]{11},
			connectRoad = new int[1]{15},
			conerCenter = new Vector2 (2355,-2343),
		},

		new CornerSettingBase{
			id = 17,
			nextCorner = new int[1]{12},
			connectRoad = new int[1]{16},
			conerCenter = new Vector2 (-1121,-1385),
		},

		new CornerSettingBase{
			id = 18,
			nextCorner = new int[1]{12},
			connectRoad = new int[1]{17},
			conerCenter = new Vector2 (1814,-2821),
		},


		new CornerSettingBase{
			id = 19,
			nextCorner = new int[1]{5},
			connectRoad = new int[1]{18},
			conerCenter = new Vector2 (-304,-2632),
		},
	};

	public static CornerSettingBase GetFirstCorner(){
		// Unity's integer Random.Range excludes the upper bound, so any of the 20 entries can be
		// picked.
		return cornerSetting[ Random.Range( 0, cornerSetting.Length ) ] ;
	}

	public static CornerSettingBase GetParadeFirstCorner(){
		// Parades always start at corner 6, one of the isOut corners.
		return cornerSetting[ 6 ] ;
	}



	public static CornerSettingBase GetOutCorner(){
		if (GetOutCorner_temp == null) {
			GetOutCorner_temp = new List<CornerSettingBase>();
			for (int i = 0; i < cornerSetting.Length; i++) {
				if (cornerSetting [i].isOut) {
					GetOutCorner_temp.Add (cornerSetting [i]);
				}
			}
		}


		// The table has four out corners, so this returns 6, 7, 8 or 9 with equal chance.
		return GetOutCorner_temp[ Random.Range( 0, GetOutCorner_temp.Count ) ] ;
	}



	public static CornerSettingBase GetNextCorner( CornerSettingBase fromCorner , bool dashFlag = false ){
		
		// When the crossing flag is off, corner 1 never picks index 0, so of its neighbours
		// {0,3,7,8} only 3, 7 or 8 can follow. This test runs before dashFlag, so at corner 1 it
		// wins over a dash.
		if ( (!Layout_Farm.trainController.isWalkCatCrossing) && fromCorner.id == 1 ){
			//遠回りはしない
			randKey = Random.Range( 1  , fromCorner.nextCorner.Length ) ;
		}else
			if ( dashFlag ){
				//遠回りはしない
				randKey = 0 ;
			}else{
				randKey = Random.Range( 0 , fromCorner.nextCorner.Length ) ;
			}
		

		// A new object is made on each call, so the table entries keep default real* fields. Its
		// arrays are shared by reference with the table entry.
		returnCorner = new CornerSettingBase ();
		baseCorner = cornerSetting [fromCorner.nextCorner[ randKey ] ];
		returnCorner.id = baseCorner.id ;
		returnCorner.isOut = baseCorner.isOut ;
		returnCorner.nextCorner = baseCorner.nextCorner ;
		returnCorner.connectRoad = baseCorner.connectRoad ;
		returnCorner.conerCenter = baseCorner.conerCenter ;

		// The road uses the same randKey as the chosen neighbour, which is why the two arrays must
		// stay parallel.
		returnCorner.realWalkRoadId = fromCorner.connectRoad [randKey];
  
		//向かう方向を確定させます
		if (returnCorner.conerCenter.x < fromCorner.conerCenter.x && returnCorner.conerCenter.y > fromCorner.conerCenter.y) {
			// Direction 1 means the target is left and up (smaller x, larger y), 2 right and up,
			// and 3 right and down. Every other case, including equal x or equal y, falls to 4.
			returnCorner.realNextCornerDirection = 1;
		} else 
			if (returnCorner.conerCenter.x > fromCorner.conerCenter.x && returnCorner.conerCenter.y > fromCorner.conerCenter.y) {
				returnCorner.realNextCornerDirection = 2;
			} else 
				if (returnCorner.conerCenter.x > fromCorner.conerCenter.x && returnCorner.conerCenter.y < fromCorner.conerCenter.y) {
					returnCorner.realNextCornerDirection = 3;
				} else {
					returnCorner.realNextCornerDirection = 4;
				} 

		// Absolute slope between the two centres. For example, from corner 0 (-557,578) to corner
		// 1 (1476,1635): (578-1635)/(-557-1476) = -1057/-2033 ≈ 0.52, with direction 2.
		returnCorner.realNextCornerPositionRatio = (fromCorner.conerCenter.y - returnCorner.conerCenter.y) / (fromCorner.conerCenter.x - returnCorner.conerCenter.x);
		if( returnCorner.realNextCornerPositionRatio < 0 ){
			returnCorner.realNextCornerPositionRatio *= -1 ;
		}

		return returnCorner ;

	}




}
