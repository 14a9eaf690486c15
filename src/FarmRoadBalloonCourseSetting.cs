/*
 * Describes a fixed map of five corners, each with a 2D center, the corners it can lead to and the
 * road to each. GetFirstPosition gives the start corner 2; GetNextCorner picks the next corner by
 * whether the given cat has arrived and returns a new record with the walked road, a direction
 * code 1 to 4 and the absolute slope between the two centers.
 */
using UnityEngine;

public class FarmRoadBalloonCourseSetting {

	public class CornerSettingBase {
		public int id;
		public bool isOut;		// 画面外にいるかどうか。falseはいる。
		public int[] nextCorner;	// 次に進めるコーナーの一覧
		public int[] connectRoad;	// 各次のコーナーに進めるための道。
		public Vector2 conerCenter;	// コーナーの中心
		public int realNextCornerDirection;		// 実際にその角から出るのに進んでいく方向
		public float realNextCornerPositionRatio;	// 実際にその角から出ている方向の比率。
		public int realWalkRoadId;		// このコーナーに来るまでに実際に歩いた道。
	}

	private static CornerSettingBase returnCorner;

	private static CornerSettingBase baseCorner;

	private static CornerSettingBase[] cornerSetting = {
		new CornerSettingBase() {	// 0
			// Corner 0 sets no id, so it keeps 0; corners 1, 2 and 4 use new int[1], whose only
			// element is 0, so they lead to corner 0.
			nextCorner = new int[]{1, 4},
			connectRoad = new int[]{0, 1},
			conerCenter = new Vector2(-557, 600),
		},
		new CornerSettingBase() {	// 1
			id = 1,
			nextCorner = new int[1],
			connectRoad = new int[1],
			conerCenter = new Vector2(1476, 1635),
		},
		new CornerSettingBase() {	// 2	// スタートはここ。ここをデフォルト値にしています。
			id = 2,
			nextCorner = new int[1],
			connectRoad = new int[]{2},
			conerCenter = new Vector2(1964, -656),
		},
		new CornerSettingBase() {	// 3
			id = 3,
			nextCorner = new int[]{0, 4},
			connectRoad = new int[]{0, 1},
			conerCenter = new Vector2(-557, 1500),
		},
		new CornerSettingBase() {	// 4
			id = 4,
			isOut = true,
			nextCorner = new int[1],
			connectRoad = new int[]{1},
			conerCenter = new Vector2(-1432, 2918),
		},
	};

	/// <summary>
	/// 最初に行くべき位置を取得する
	/// </summary>
	public static CornerSettingBase GetFirstPosition() {

		// Returns the table entry itself, not a copy.
		return cornerSetting[2];
	}

	public static CornerSettingBase GetNextCorner(CornerSettingBase fromCorner, int catId) {

		returnCorner = new CornerSettingBase();
		int nextIndex = 0;

		// 到着していないときは、nextCorner[0]を移動先にする。
		if (BalloonCatController.balloonCatController[catId].balloonCatIsArrive == false) {
			baseCorner = cornerSetting[fromCorner.nextCorner[0]];
		}
		// 到着したときは、nextCorner[1]を移動先にする。
		else {
			// If the starting corner's nextCorner has only one element, which is the case for
			// corners 1, 2 and 4, that element is used.
			nextIndex = fromCorner.nextCorner.Length > 1 ? 1 : 0;
			// From corner 0, an arrived cat takes index 1 to corner 4 over road 1, while a cat not
			// yet arrived goes to corner 1 over road 0.
			baseCorner = cornerSetting[fromCorner.nextCorner[nextIndex]];
		}


		// 移動コーナーの情報を保存する。
		returnCorner.id = baseCorner.id;
		returnCorner.isOut = baseCorner.isOut;
		// The arrays are shared with the table entry, not copied.
		returnCorner.nextCorner = baseCorner.nextCorner;
		returnCorner.connectRoad = baseCorner.connectRoad;
		returnCorner.conerCenter = baseCorner.conerCenter;

		// 実際に歩いた道を保存する。
		returnCorner.realWalkRoadId = fromCorner.connectRoad[nextIndex];


		// 右上の角に向かっているとき
		if (returnCorner.conerCenter.x < fromCorner.conerCenter.x && 
			returnCorner.conerCenter.y > fromCorner.conerCenter.y) {
			// From start corner 2 at (1964, -656) to corner 0 at (-557, 600), x falls and y rises,
			// giving 1.
			returnCorner.realNextCornerDirection = 1;
		}
		// 右下の角に向かっているとき
		else if (returnCorner.conerCenter.x > fromCorner.conerCenter.x && 
			returnCorner.conerCenter.y > fromCorner.conerCenter.y) {
			returnCorner.realNextCornerDirection = 2;
		}
		// 左下の角に向かっているとき
		else if (returnCorner.conerCenter.x > fromCorner.conerCenter.x && 
			returnCorner.conerCenter.y < fromCorner.conerCenter.y) {
			returnCorner.realNextCornerDirection = 3;
		}
		// 左上の角に向かっているとき
		else {
			// Also reached when a coordinate is equal, as from corner 3 to corner 0, which share x
			// = -557.
			returnCorner.realNextCornerDirection = 4;
		}


		// 角の出具合を決定する。
		returnCorner.realNextCornerPositionRatio = 
			(fromCorner.conerCenter.y - returnCorner.conerCenter.y) / (fromCorner.conerCenter.x - returnCorner.conerCenter.x);

		// Keeps |dy/dx|: corner 2 to 0 gives -1256 / 2521, about 0.498; equal x values give
		// infinity.
		if (returnCorner.realNextCornerPositionRatio < 0) returnCorner.realNextCornerPositionRatio *= -1;

		return returnCorner;
	}
}
