/*
 * Turns parameterless method calls into lookups in a shared table of callbacks. Each public
 * LS_eventN method passes its own number N to RunEvent, which invokes the System.Action stored
 * under key N in the static events dictionary. Before invoking, RunEvent drops the call if any of
 * three flags on L2.Control is set or if the static wait timer is still positive, and a dropped
 * call is neither queued nor retried. Update counts wait down by the frame's delta time until it
 * reaches zero or below. Because events and wait are static, every instance of this component in
 * every scene shares one table and one timer.
 */
using UnityEngine;
using System.Collections.Generic;

namespace com.dornetro.unityLibraries
{
	/// <summary>
	/// As a MonoBehaviour it must sit on a GameObject for Unity to call Update. It keeps no
	/// per-instance fields, so any number of copies behave alike, except that each enabled copy
	/// drains wait once per frame.
	/// </summary>
	public class L2_ClickEventReceiver : MonoBehaviour
	{

		/// <summary>
		/// Equals the number of LS_event methods below, whose keys run from 0 to 1499. RunEvent
		/// never compares eventNumber with it, and the methods are written out one by one. Raising
		/// this value therefore does not make a key such as 1500 reachable; that takes a new method
		/// passing 1500.
		/// </summary>
		public static int maxEventCount = 1500;
		/// <summary>
		/// Maps an event number to the callback run for it. When a click passes the guards, the key
		/// must be present: the indexer in RunEvent throws KeyNotFoundException for an absent key,
		/// and a null value throws NullReferenceException when invoked. Keys need not be
		/// contiguous, and not every key need be present. Because the field is static and not
		/// readonly, it outlives scene loads and can be replaced wholesale, which drops every entry
		/// at once.
		/// </summary>
		public static Dictionary<int, System.Action> events = new Dictionary<int, System.Action> ();

		/// <summary>
		/// Seconds left before clicks are accepted again. Any positive value blocks RunEvent, while
		/// zero or a negative value lets it through. Every enabled instance's Update subtracts from
		/// this one static value: with two receivers active at 60 frames per second, a wait of 0.5
		/// is gone after about 15 frames rather than 30.
		/// </summary>
		public static float wait = 0;
		/// <summary>
		/// Unity calls this once per frame, and only while the component is enabled and its
		/// GameObject is active. If no such receiver exists, the timer stops and RunEvent keeps
		/// refusing clicks. Time.deltaTime is scaled time, so with Time.timeScale at 0 it subtracts
		/// nothing and a positive wait never runs out.
		/// </summary>
		public void Update ()
		{
			// Returning at zero or below stops further subtraction, so the timer rests at the
			// result of its last step instead of falling without limit.
			if (wait <= 0) {
				return;
			}
			// The last step can overshoot. With wait at 0.05 and frames of 0.033 seconds it goes
			// 0.05, 0.017, -0.016 and then stays there, which RunEvent treats the same as zero.
			// Time.deltaTime is capped by Time.maximumDeltaTime, so one long stall removes at most
			// that much.
			wait -= Time.deltaTime;
		}

		/// <summary>
		/// The only path from a numbered method to its callback. It reads each guard at call time,
		/// so a flag or wait value set by one callback affects the very next click, even in the
		/// same frame. All four guards exit the same way, and every one runs before the dictionary
		/// is touched. RunEvent does not check whether this component is enabled, and it never sets
		/// wait itself.
		/// </summary>
		void RunEvent (int eventNumber)
		{
			// While this flag is set, the click is discarded before the dictionary is read, so an
			// absent key does not throw during that time either.
			if (L2.Control.changingSceneToLoadingScene) {
				return;
			}
			// Checked separately from the flag above, so either flag alone is enough to drop the
			// click.
			if (L2.Control.changingScene) {
				return;
			}
			// A click that arrives while this third flag is true is lost, not held until the flag
			// clears.
			if (L2.Control.changingLayout) {
				return;
			}
			// The test is strictly greater than zero: a wait of exactly 0 lets the click through,
			// while 0.0001 blocks it. Suppose a callback sets wait to 0.5. Later clicks in the
			// same frame, and for roughly the next 30 frames at 60 frames per second, then return
			// here.
			if (wait > 0) {
				return;
			}

			// Runs synchronously, so the caller waits until the callback returns. An exception
			// from the callback, or from an absent key, propagates out through the LS_event
			// method. With a multicast Action, targets after the one that threw do not run. The
			// lookup does not enumerate the dictionary, so a callback may add, replace or remove
			// entries, including its own key, without disturbing this call.
			events [eventNumber] ();
		}
		
		/// <summary>
		/// Key 0, the lowest. Every method below follows the same rule: the number in the name is
		/// the constant passed to RunEvent, so name and dictionary key must stay equal. Each one is
		/// public, parameterless and void. That lets it be picked as a persistent listener of a
		/// UnityEvent, such as a button's click list, or called by name with SendMessage.
		/// </summary>
		public void LS_event0 ()
		{
			RunEvent (0);
		}

		/// <summary>
		/// A persistent UnityEvent listener stores its target method by name. Renaming this method
		/// to follow a changed key would therefore detach any such listener in scenes and prefabs.
		/// </summary>
		public void LS_event1 ()
		{
			RunEvent (1);
		}
		/// <summary>
		/// Example with the guards clear and wait at 0: a click here looks up key 2 and runs its
		/// callback. Say that callback sets wait to 0.25. A click on LS_event3 in the next frame at
		/// 60 frames per second finds about 0.233 left and is dropped.
		/// </summary>
		public void LS_event2 ()
		{
			RunEvent (2);
		}
		public void LS_event3 ()
		{
			RunEvent (3);
		}
		public void LS_event4 ()
		{
			RunEvent (4);
		}
		public void LS_event5 ()
		{
			RunEvent (5);
		}
		public void LS_event6 ()
		{
			RunEvent (6);
		}
		public void LS_event7 ()
		{
			RunEvent (7);
		}
		public void LS_event8 ()
		{
			RunEvent (8);
		}
		public void LS_event9 ()
		{
			RunEvent (9);
		}
		public void LS_event10 ()
		{
			RunEvent (10);
		}
		public void LS_event11 ()
		{
			RunEvent (11);
		}
		public void LS_event12 ()
		{
			RunEvent (12);
		}
		public void LS_event13 ()
		{
			RunEvent (13);
		}
		public void LS_event14 ()
		{
			RunEvent (14);
		}
		public void LS_event15 ()
		{
			RunEvent (15);
		}
		public void LS_event16 ()
		{
			RunEvent (16);
		}
		public void LS_event17 ()
		{
			RunEvent (17);
		}
		public void LS_event18 ()
		{
			RunEvent (18);
		}
		public void LS_event19 ()
		{
			RunEvent (19);
		}
		public void LS_event20 ()
		{
			RunEvent (20);
		}
		public void LS_event21 ()
		{
			RunEvent (21);
		}
		public void LS_event22 ()
		{
			RunEvent (22);
		}
		public void LS_event23 ()
		{
			RunEvent (23);
		}
		public void LS_event24 ()
		{
			RunEvent (24);
		}
		/// <summary>
		/// Example: with changingScene true and wait at 0, a click here returns at the second
		/// guard. If the flag clears two frames later, the click must be made again, since the
		/// first one was not stored.
		/// </summary>
		public void LS_event25 ()
		{
			RunEvent (25);
		}
		public void LS_event26 ()
		{
			RunEvent (26);
		}
		public void LS_event27 ()
		{
			RunEvent (27);
		}
		public void LS_event28 ()
		{
			RunEvent (28);
		}
		public void LS_event29 ()
		{
			RunEvent (29);
		}
		public void LS_event30 ()
		{
			RunEvent (30);
		}
		public void LS_event31 ()
		{
			RunEvent (31);
		}
		public void LS_event32 ()
		{
			RunEvent (32);
		}
		public void LS_event33 ()
		{
			RunEvent (33);
		}
		public void LS_event34 ()
		{
			RunEvent (34);
		}
		public void LS_event35 ()
		{
			RunEvent (35);
		}
		public void LS_event36 ()
		{
			RunEvent (36);
		}
		public void LS_event37 ()
		{
			RunEvent (37);
		}
		public void LS_event38 ()
		{
			RunEvent (38);
		}
		public void LS_event39 ()
		{
			RunEvent (39);
		}
		public void LS_event40 ()
		{
			RunEvent (40);
		}
		public void LS_event41 ()
		{
			RunEvent (41);
		}
		public void LS_event42 ()
		{
			RunEvent (42);
		}
		public void LS_event43 ()
		{
			RunEvent (43);
		}
		public void LS_event44 ()
		{
			RunEvent (44);
		}
		public void LS_event45 ()
		{
			RunEvent (45);
		}
		public void LS_event46 ()
		{
			RunEvent (46);
		}
		public void LS_event47 ()
		{
			RunEvent (47);
		}
		public void LS_event48 ()
		{
			RunEvent (48);
		}
		public void LS_event49 ()
		{
			RunEvent (49);
		}
		/// <summary>
		/// Two clicks handled in the same frame, such as on this method and on LS_event51, both run
		/// if neither callback raises wait or sets a flag. If the first callback raises wait, the
		/// second click returns at the wait guard.
		/// </summary>
		public void LS_event50 ()
		{
			RunEvent (50);
		}
		public void LS_event51 ()
		{
			RunEvent (51);
		}
		public void LS_event52 ()
		{
			RunEvent (52);
		}
		public void LS_event53 ()
		{
			RunEvent (53);
		}
		public void LS_event54 ()
		{
			RunEvent (54);
		}
		public void LS_event55 ()
		{
			RunEvent (55);
		}
		public void LS_event56 ()
		{
			RunEvent (56);
		}
		public void LS_event57 ()
		{
			RunEvent (57);
		}
		public void LS_event58 ()
		{
			RunEvent (58);
		}
		public void LS_event59 ()
		{
			RunEvent (59);
		}
		public void LS_event60 ()
		{
			RunEvent (60);
		}
		public void LS_event61 ()
		{
			RunEvent (61);
		}
		public void LS_event62 ()
		{
			RunEvent (62);
		}
		public void LS_event63 ()
		{
			RunEvent (63);
		}
		public void LS_event64 ()
		{
			RunEvent (64);
		}
		public void LS_event65 ()
		{
			RunEvent (65);
		}
		public void LS_event66 ()
		{
			RunEvent (66);
		}
		public void LS_event67 ()
		{
			RunEvent (67);
		}
		public void LS_event68 ()
		{
			RunEvent (68);
		}
		public void LS_event69 ()
		{
			RunEvent (69);
		}
		public void LS_event70 ()
		{
			RunEvent (70);
		}
		public void LS_event71 ()
		{
			RunEvent (71);
		}
		public void LS_event72 ()
		{
			RunEvent (72);
		}
		public void LS_event73 ()
		{
			RunEvent (73);
		}
		public void LS_event74 ()
		{
			RunEvent (74);
		}
		/// <summary>
		/// Suppose this is the only enabled receiver and it is switched off while wait is 0.4. The
		/// countdown stops at 0.4, and clicks here keep returning at the wait guard until some
		/// receiver is enabled again or other code changes wait.
		/// </summary>
		public void LS_event75 ()
		{
			RunEvent (75);
		}
		public void LS_event76 ()
		{
			RunEvent (76);
		}
		public void LS_event77 ()
		{
			RunEvent (77);
		}
		public void LS_event78 ()
		{
			RunEvent (78);
		}
		public void LS_event79 ()
		{
			RunEvent (79);
		}
		public void LS_event80 ()
		{
			RunEvent (80);
		}
		public void LS_event81 ()
		{
			RunEvent (81);
		}
		public void LS_event82 ()
		{
			RunEvent (82);
		}
		public void LS_event83 ()
		{
			RunEvent (83);
		}
		public void LS_event84 ()
		{
			RunEvent (84);
		}
		public void LS_event85 ()
		{
			RunEvent (85);
		}
		public void LS_event86 ()
		{
			RunEvent (86);
		}
		public void LS_event87 ()
		{
			RunEvent (87);
		}
		public void LS_event88 ()
		{
			RunEvent (88);
		}
		public void LS_event89 ()
		{
			RunEvent (89);
		}
		public void LS_event90 ()
		{
			RunEvent (90);
		}
		public void LS_event91 ()
		{
			RunEvent (91);
		}
		public void LS_event92 ()
		{
			RunEvent (92);
		}
		public void LS_event93 ()
		{
			RunEvent (93);
		}
		public void LS_event94 ()
		{
			RunEvent (94);
		}
		public void LS_event95 ()
		{
			RunEvent (95);
		}
		public void LS_event96 ()
		{
			RunEvent (96);
		}
		public void LS_event97 ()
		{
			RunEvent (97);
		}
		public void LS_event98 ()
		{
			RunEvent (98);
		}
		public void LS_event99 ()
		{
			RunEvent (99);
		}
		/// <summary>
		/// When several instances of this component exist, the method of this number on any of them
		/// runs the single callback stored under key 100. The table is shared, not per object.
		/// </summary>
		public void LS_event100 ()
		{
			RunEvent (100);
		}
		public void LS_event101 ()
		{
			RunEvent (101);
		}
		public void LS_event102 ()
		{
			RunEvent (102);
		}
		public void LS_event103 ()
		{
			RunEvent (103);
		}
		public void LS_event104 ()
		{
			RunEvent (104);
		}
		public void LS_event105 ()
		{
			RunEvent (105);
		}
		public void LS_event106 ()
		{
			RunEvent (106);
		}
		public void LS_event107 ()
		{
			RunEvent (107);
		}
		public void LS_event108 ()
		{
			RunEvent (108);
		}
		public void LS_event109 ()
		{
			RunEvent (109);
		}
		public void LS_event110 ()
		{
			RunEvent (110);
		}
		public void LS_event111 ()
		{
			RunEvent (111);
		}
		public void LS_event112 ()
		{
			RunEvent (112);
		}
		public void LS_event113 ()
		{
			RunEvent (113);
		}
		public void LS_event114 ()
		{
			RunEvent (114);
		}
		public void LS_event115 ()
		{
			RunEvent (115);
		}
		public void LS_event116 ()
		{
			RunEvent (116);
		}
		public void LS_event117 ()
		{
			RunEvent (117);
		}
		public void LS_event118 ()
		{
			RunEvent (118);
		}
		public void LS_event119 ()
		{
			RunEvent (119);
		}
		public void LS_event120 ()
		{
			RunEvent (120);
		}
		public void LS_event121 ()
		{
			RunEvent (121);
		}
		public void LS_event122 ()
		{
			RunEvent (122);
		}
		public void LS_event123 ()
		{
			RunEvent (123);
		}
		public void LS_event124 ()
		{
			RunEvent (124);
		}
		public void LS_event125 ()
		{
			RunEvent (125);
		}
		public void LS_event126 ()
		{
			RunEvent (126);
		}
		public void LS_event127 ()
		{
			RunEvent (127);
		}
		public void LS_event128 ()
		{
			RunEvent (128);
		}
		public void LS_event129 ()
		{
			RunEvent (129);
		}
		public void LS_event130 ()
		{
			RunEvent (130);
		}
		public void LS_event131 ()
		{
			RunEvent (131);
		}
		public void LS_event132 ()
		{
			RunEvent (132);
		}
		public void LS_event133 ()
		{
			RunEvent (133);
		}
		public void LS_event134 ()
		{
			RunEvent (134);
		}
		public void LS_event135 ()
		{
			RunEvent (135);
		}
		public void LS_event136 ()
		{
			RunEvent (136);
		}
		public void LS_event137 ()
		{
			RunEvent (137);
		}
		public void LS_event138 ()
		{
			RunEvent (138);
		}
		public void LS_event139 ()
		{
			RunEvent (139);
		}
		public void LS_event140 ()
		{
			RunEvent (140);
		}
		public void LS_event141 ()
		{
			RunEvent (141);
		}
		public void LS_event142 ()
		{
			RunEvent (142);
		}
		public void LS_event143 ()
		{
			RunEvent (143);
		}
		public void LS_event144 ()
		{
			RunEvent (144);
		}
		public void LS_event145 ()
		{
			RunEvent (145);
		}
		public void LS_event146 ()
		{
			RunEvent (146);
		}
		public void LS_event147 ()
		{
			RunEvent (147);
		}
		public void LS_event148 ()
		{
			RunEvent (148);
		}
		public void LS_event149 ()
		{
			RunEvent (149);
		}
		/// <summary>
		/// Assigning key 150 through the dictionary's indexer more than once keeps only the last
		/// value. Dictionary.Add with a key already present throws ArgumentException instead.
		/// Either way, one key never holds two separate entries.
		/// </summary>
		public void LS_event150 ()
		{
			RunEvent (150);
		}
		public void LS_event151 ()
		{
			RunEvent (151);
		}
		public void LS_event152 ()
		{
			RunEvent (152);
		}
		public void LS_event153 ()
		{
			RunEvent (153);
		}
		public void LS_event154 ()
		{
			RunEvent (154);
		}
		public void LS_event155 ()
		{
			RunEvent (155);
		}
		public void LS_event156 ()
		{
			RunEvent (156);
		}
		public void LS_event157 ()
		{
			RunEvent (157);
		}
		public void LS_event158 ()
		{
			RunEvent (158);
		}
		public void LS_event159 ()
		{
			RunEvent (159);
		}
		public void LS_event160 ()
		{
			RunEvent (160);
		}
		public void LS_event161 ()
		{
			RunEvent (161);
		}
		public void LS_event162 ()
		{
			RunEvent (162);
		}
		public void LS_event163 ()
		{
			RunEvent (163);
		}
		public void LS_event164 ()
		{
			RunEvent (164);
		}
		public void LS_event165 ()
		{
			RunEvent (165);
		}
		public void LS_event166 ()
		{
			RunEvent (166);
		}
		public void LS_event167 ()
		{
			RunEvent (167);
		}
		public void LS_event168 ()
		{
			RunEvent (168);
		}
		public void LS_event169 ()
		{
			RunEvent (169);
		}
		public void LS_event170 ()
		{
			RunEvent (170);
		}
		public void LS_event171 ()
		{
			RunEvent (171);
		}
		public void LS_event172 ()
		{
			RunEvent (172);
		}
		public void LS_event173 ()
		{
			RunEvent (173);
		}
		public void LS_event174 ()
		{
			RunEvent (174);
		}
		public void LS_event175 ()
		{
			RunEvent (175);
		}
		public void LS_event176 ()
		{
			RunEvent (176);
		}
		public void LS_event177 ()
		{
			RunEvent (177);
		}
		public void LS_event178 ()
		{
			RunEvent (178);
		}
		public void LS_event179 ()
		{
			RunEvent (179);
		}
		public void LS_event180 ()
		{
			RunEvent (180);
		}
		public void LS_event181 ()
		{
			RunEvent (181);
		}
		public void LS_event182 ()
		{
			RunEvent (182);
		}
		public void LS_event183 ()
		{
			RunEvent (183);
		}
		public void LS_event184 ()
		{
			RunEvent (184);
		}
		public void LS_event185 ()
		{
			RunEvent (185);
		}
		public void LS_event186 ()
		{
			RunEvent (186);
		}
		public void LS_event187 ()
		{
			RunEvent (187);
		}
		public void LS_event188 ()
		{
			RunEvent (188);
		}
		public void LS_event189 ()
		{
			RunEvent (189);
		}
		public void LS_event190 ()
		{
			RunEvent (190);
		}
		public void LS_event191 ()
		{
			RunEvent (191);
		}
		public void LS_event192 ()
		{
			RunEvent (192);
		}
		public void LS_event193 ()
		{
			RunEvent (193);
		}
		public void LS_event194 ()
		{
			RunEvent (194);
		}
		public void LS_event195 ()
		{
			RunEvent (195);
		}
		public void LS_event196 ()
		{
			RunEvent (196);
		}
		public void LS_event197 ()
		{
			RunEvent (197);
		}
		public void LS_event198 ()
		{
			RunEvent (198);
		}
		public void LS_event199 ()
		{
			RunEvent (199);
		}
		/// <summary>
		/// A System.Action combined with += under one key runs each of its targets in turn on a
		/// single click here. Removing one with -= leaves the rest. Removing the last leaves null,
		/// which then throws when this method fires with the guards clear.
		/// </summary>
		public void LS_event200 ()
		{
			RunEvent (200);
		}
		public void LS_event201 ()
		{
			RunEvent (201);
		}
		public void LS_event202 ()
		{
			RunEvent (202);
		}
		public void LS_event203 ()
		{
			RunEvent (203);
		}
		public void LS_event204 ()
		{
			RunEvent (204);
		}
		public void LS_event205 ()
		{
			RunEvent (205);
		}
		public void LS_event206 ()
		{
			RunEvent (206);
		}
		public void LS_event207 ()
		{
			RunEvent (207);
		}
		public void LS_event208 ()
		{
			RunEvent (208);
		}
		public void LS_event209 ()
		{
			RunEvent (209);
		}
		public void LS_event210 ()
		{
			RunEvent (210);
		}
		public void LS_event211 ()
		{
			RunEvent (211);
		}
		public void LS_event212 ()
		{
			RunEvent (212);
		}
		public void LS_event213 ()
		{
			RunEvent (213);
		}
		public void LS_event214 ()
		{
			RunEvent (214);
		}
		public void LS_event215 ()
		{
			RunEvent (215);
		}
		public void LS_event216 ()
		{
			RunEvent (216);
		}
		public void LS_event217 ()
		{
			RunEvent (217);
		}
		public void LS_event218 ()
		{
			RunEvent (218);
		}
		public void LS_event219 ()
		{
			RunEvent (219);
		}
		public void LS_event220 ()
		{
			RunEvent (220);
		}
		public void LS_event221 ()
		{
			RunEvent (221);
		}
		public void LS_event222 ()
		{
			RunEvent (222);
		}
		public void LS_event223 ()
		{
			RunEvent (223);
		}
		public void LS_event224 ()
		{
			RunEvent (224);
		}
		public void LS_event225 ()
		{
			RunEvent (225);
		}
		public void LS_event226 ()
		{
			RunEvent (226);
		}
		public void LS_event227 ()
		{
			RunEvent (227);
		}
		public void LS_event228 ()
		{
			RunEvent (228);
		}
		public void LS_event229 ()
		{
			RunEvent (229);
		}
		public void LS_event230 ()
		{
			RunEvent (230);
		}
		public void LS_event231 ()
		{
			RunEvent (231);
		}
		public void LS_event232 ()
		{
			RunEvent (232);
		}
		public void LS_event233 ()
		{
			RunEvent (233);
		}
		public void LS_event234 ()
		{
			RunEvent (234);
		}
		public void LS_event235 ()
		{
			RunEvent (235);
		}
		public void LS_event236 ()
		{
			RunEvent (236);
		}
		public void LS_event237 ()
		{
			RunEvent (237);
		}
		public void LS_event238 ()
		{
			RunEvent (238);
		}
		public void LS_event239 ()
		{
			RunEvent (239);
		}
		public void LS_event240 ()
		{
			RunEvent (240);
		}
		public void LS_event241 ()
		{
			RunEvent (241);
		}
		public void LS_event242 ()
		{
			RunEvent (242);
		}
		public void LS_event243 ()
		{
			RunEvent (243);
		}
		public void LS_event244 ()
		{
			RunEvent (244);
		}
		public void LS_event245 ()
		{
			RunEvent (245);
		}
		public void LS_event246 ()
		{
			RunEvent (246);
		}
		public void LS_event247 ()
		{
			RunEvent (247);
		}
		public void LS_event248 ()
		{
			RunEvent (248);
		}
		public void LS_event249 ()
		{
			RunEvent (249);
		}
		/// <summary>
		/// A callback may call this or any other LS_event method directly. That re-enters RunEvent,
		/// which checks the guards again. Because RunEvent never raises wait, only the callback's
		/// own changes to wait or the flags can stop such a chain.
		/// </summary>
		public void LS_event250 ()
		{
			RunEvent (250);
		}
		public void LS_event251 ()
		{
			RunEvent (251);
		}
		public void LS_event252 ()
		{
			RunEvent (252);
		}
		public void LS_event253 ()
		{
			RunEvent (253);
		}
		public void LS_event254 ()
		{
			RunEvent (254);
		}
		public void LS_event255 ()
		{
			RunEvent (255);
		}
		public void LS_event256 ()
		{
			RunEvent (256);
		}
		public void LS_event257 ()
		{
			RunEvent (257);
		}
		public void LS_event258 ()
		{
			RunEvent (258);
		}
		public void LS_event259 ()
		{
			RunEvent (259);
		}
		public void LS_event260 ()
		{
			RunEvent (260);
		}
		public void LS_event261 ()
		{
			RunEvent (261);
		}
		public void LS_event262 ()
		{
			RunEvent (262);
		}
		public void LS_event263 ()
		{
			RunEvent (263);
		}
		public void LS_event264 ()
		{
			RunEvent (264);
		}
		public void LS_event265 ()
		{
			RunEvent (265);
		}
		public void LS_event266 ()
		{
			RunEvent (266);
		}
		public void LS_event267 ()
		{
			RunEvent (267);
		}
		public void LS_event268 ()
		{
			RunEvent (268);
		}
		public void LS_event269 ()
		{
			RunEvent (269);
		}
		public void LS_event270 ()
		{
			RunEvent (270);
		}
		public void LS_event271 ()
		{
			RunEvent (271);
		}
		public void LS_event272 ()
		{
			RunEvent (272);
		}
		public void LS_event273 ()
		{
			RunEvent (273);
		}
		public void LS_event274 ()
		{
			RunEvent (274);
		}
		public void LS_event275 ()
		{
			RunEvent (275);
		}
		public void LS_event276 ()
		{
			RunEvent (276);
		}
		public void LS_event277 ()
		{
			RunEvent (277);
		}
		public void LS_event278 ()
		{
			RunEvent (278);
		}
		public void LS_event279 ()
		{
			RunEvent (279);
		}
		public void LS_event280 ()
		{
			RunEvent (280);
		}
		public void LS_event281 ()
		{
			RunEvent (281);
		}
		public void LS_event282 ()
		{
			RunEvent (282);
		}
		public void LS_event283 ()
		{
			RunEvent (283);
		}
		public void LS_event284 ()
		{
			RunEvent (284);
		}
		public void LS_event285 ()
		{
			RunEvent (285);
		}
		public void LS_event286 ()
		{
			RunEvent (286);
		}
		public void LS_event287 ()
		{
			RunEvent (287);
		}
		public void LS_event288 ()
		{
			RunEvent (288);
		}
		public void LS_event289 ()
		{
			RunEvent (289);
		}
		public void LS_event290 ()
		{
			RunEvent (290);
		}
		public void LS_event291 ()
		{
			RunEvent (291);
		}
		public void LS_event292 ()
		{
			RunEvent (292);
		}
		public void LS_event293 ()
		{
			RunEvent (293);
		}
		public void LS_event294 ()
		{
			RunEvent (294);
		}
		public void LS_event295 ()
		{
			RunEvent (295);
		}
		public void LS_event296 ()
		{
			RunEvent (296);
		}
		public void LS_event297 ()
		{
			RunEvent (297);
		}
		public void LS_event298 ()
		{
			RunEvent (298);
		}
		public void LS_event299 ()
		{
			RunEvent (299);
		}
		/// <summary>
		/// Entries in the static table stay across scene loads until they are removed or the table
		/// is replaced. After a load, a click here still runs whatever was last stored under key
		/// 300.
		/// </summary>
		public void LS_event300 ()
		{
			RunEvent (300);
		}
		public void LS_event301 ()
		{
			RunEvent (301);
		}
		public void LS_event302 ()
		{
			RunEvent (302);
		}
		public void LS_event303 ()
		{
			RunEvent (303);
		}
		public void LS_event304 ()
		{
			RunEvent (304);
		}
		public void LS_event305 ()
		{
			RunEvent (305);
		}
		public void LS_event306 ()
		{
			RunEvent (306);
		}
		public void LS_event307 ()
		{
			RunEvent (307);
		}
		public void LS_event308 ()
		{
			RunEvent (308);
		}
		public void LS_event309 ()
		{
			RunEvent (309);
		}
		public void LS_event310 ()
		{
			RunEvent (310);
		}
		public void LS_event311 ()
		{
			RunEvent (311);
		}
		public void LS_event312 ()
		{
			RunEvent (312);
		}
		public void LS_event313 ()
		{
			RunEvent (313);
		}
		public void LS_event314 ()
		{
			RunEvent (314);
		}
		public void LS_event315 ()
		{
			RunEvent (315);
		}
		public void LS_event316 ()
		{
			RunEvent (316);
		}
		public void LS_event317 ()
		{
			RunEvent (317);
		}
		public void LS_event318 ()
		{
			RunEvent (318);
		}
		public void LS_event319 ()
		{
			RunEvent (319);
		}
		public void LS_event320 ()
		{
			RunEvent (320);
		}
		public void LS_event321 ()
		{
			RunEvent (321);
		}
		public void LS_event322 ()
		{
			RunEvent (322);
		}
		public void LS_event323 ()
		{
			RunEvent (323);
		}
		public void LS_event324 ()
		{
			RunEvent (324);
		}
		public void LS_event325 ()
		{
			RunEvent (325);
		}
		public void LS_event326 ()
		{
			RunEvent (326);
		}
		public void LS_event327 ()
		{
			RunEvent (327);
		}
		public void LS_event328 ()
		{
			RunEvent (328);
		}
		public void LS_event329 ()
		{
			RunEvent (329);
		}
		public void LS_event330 ()
		{
			RunEvent (330);
		}
		public void LS_event331 ()
		{
			RunEvent (331);
		}
		public void LS_event332 ()
		{
			RunEvent (332);
		}
		public void LS_event333 ()
		{
			RunEvent (333);
		}
		public void LS_event334 ()
		{
			RunEvent (334);
		}
		public void LS_event335 ()
		{
			RunEvent (335);
		}
		public void LS_event336 ()
		{
			RunEvent (336);
		}
		public void LS_event337 ()
		{
			RunEvent (337);
		}
		public void LS_event338 ()
		{
			RunEvent (338);
		}
		public void LS_event339 ()
		{
			RunEvent (339);
		}
		public void LS_event340 ()
		{
			RunEvent (340);
		}
		public void LS_event341 ()
		{
			RunEvent (341);
		}
		public void LS_event342 ()
		{
			RunEvent (342);
		}
		public void LS_event343 ()
		{
			RunEvent (343);
		}
		public void LS_event344 ()
		{
			RunEvent (344);
		}
		public void LS_event345 ()
		{
			RunEvent (345);
		}
		public void LS_event346 ()
		{
			RunEvent (346);
		}
		public void LS_event347 ()
		{
			RunEvent (347);
		}
		public void LS_event348 ()
		{
			RunEvent (348);
		}
		public void LS_event349 ()
		{
			RunEvent (349);
		}
		/// <summary>
		/// A callback that sets wait to a negative number, such as -1, has the same effect as 0 for
		/// this method. The guard checks only for values above zero, and Update leaves values at or
		/// below zero alone.
		/// </summary>
		public void LS_event350 ()
		{
			RunEvent (350);
		}
		public void LS_event351 ()
		{
			RunEvent (351);
		}
		public void LS_event352 ()
		{
			RunEvent (352);
		}
		public void LS_event353 ()
		{
			RunEvent (353);
		}
		public void LS_event354 ()
		{
			RunEvent (354);
		}
		public void LS_event355 ()
		{
			RunEvent (355);
		}
		public void LS_event356 ()
		{
			RunEvent (356);
		}
		public void LS_event357 ()
		{
			RunEvent (357);
		}
		public void LS_event358 ()
		{
			RunEvent (358);
		}
		public void LS_event359 ()
		{
			RunEvent (359);
		}
		public void LS_event360 ()
		{
			RunEvent (360);
		}
		public void LS_event361 ()
		{
			RunEvent (361);
		}
		public void LS_event362 ()
		{
			RunEvent (362);
		}
		public void LS_event363 ()
		{
			RunEvent (363);
		}
		public void LS_event364 ()
		{
			RunEvent (364);
		}
		public void LS_event365 ()
		{
			RunEvent (365);
		}
		public void LS_event366 ()
		{
			RunEvent (366);
		}
		public void LS_event367 ()
		{
			RunEvent (367);
		}
		public void LS_event368 ()
		{
			RunEvent (368);
		}
		public void LS_event369 ()
		{
			RunEvent (369);
		}
		public void LS_event370 ()
		{
			RunEvent (370);
		}
		public void LS_event371 ()
		{
			RunEvent (371);
		}
		public void LS_event372 ()
		{
			RunEvent (372);
		}
		public void LS_event373 ()
		{
			RunEvent (373);
		}
		public void LS_event374 ()
		{
			RunEvent (374);
		}
		public void LS_event375 ()
		{
			RunEvent (375);
		}
		public void LS_event376 ()
		{
			RunEvent (376);
		}
		public void LS_event377 ()
		{
			RunEvent (377);
		}
		public void LS_event378 ()
		{
			RunEvent (378);
		}
		public void LS_event379 ()
		{
			RunEvent (379);
		}
		public void LS_event380 ()
		{
			RunEvent (380);
		}
		public void LS_event381 ()
		{
			RunEvent (381);
		}
		public void LS_event382 ()
		{
			RunEvent (382);
		}
		public void LS_event383 ()
		{
			RunEvent (383);
		}
		public void LS_event384 ()
		{
			RunEvent (384);
		}
		public void LS_event385 ()
		{
			RunEvent (385);
		}
		public void LS_event386 ()
		{
			RunEvent (386);
		}
		public void LS_event387 ()
		{
			RunEvent (387);
		}
		public void LS_event388 ()
		{
			RunEvent (388);
		}
		public void LS_event389 ()
		{
			RunEvent (389);
		}
		public void LS_event390 ()
		{
			RunEvent (390);
		}
		public void LS_event391 ()
		{
			RunEvent (391);
		}
		public void LS_event392 ()
		{
			RunEvent (392);
		}
		public void LS_event393 ()
		{
			RunEvent (393);
		}
		public void LS_event394 ()
		{
			RunEvent (394);
		}
		public void LS_event395 ()
		{
			RunEvent (395);
		}
		public void LS_event396 ()
		{
			RunEvent (396);
		}
		public void LS_event397 ()
		{
			RunEvent (397);
		}
		public void LS_event398 ()
		{
			RunEvent (398);
		}
		public void LS_event399 ()
		{
			RunEvent (399);
		}
		/// <summary>
		/// Guard order example: with changingLayout true and wait at 2.0, a click here stops at the
		/// layout check and never reaches the wait check. The outcome is the same either way, and
		/// Update keeps draining wait while the flag stays set.
		/// </summary>
		public void LS_event400 ()
		{
			RunEvent (400);
		}
		public void LS_event401 ()
		{
			RunEvent (401);
		}
		public void LS_event402 ()
		{
			RunEvent (402);
		}
		public void LS_event403 ()
		{
			RunEvent (403);
		}
		public void LS_event404 ()
		{
			RunEvent (404);
		}
		public void LS_event405 ()
		{
			RunEvent (405);
		}
		public void LS_event406 ()
		{
			RunEvent (406);
		}
		public void LS_event407 ()
		{
			RunEvent (407);
		}
		public void LS_event408 ()
		{
			RunEvent (408);
		}
		public void LS_event409 ()
		{
			RunEvent (409);
		}
		public void LS_event410 ()
		{
			RunEvent (410);
		}
		public void LS_event411 ()
		{
			RunEvent (411);
		}
		public void LS_event412 ()
		{
			RunEvent (412);
		}
		public void LS_event413 ()
		{
			RunEvent (413);
		}
		public void LS_event414 ()
		{
			RunEvent (414);
		}
		public void LS_event415 ()
		{
			RunEvent (415);
		}
		public void LS_event416 ()
		{
			RunEvent (416);
		}
		public void LS_event417 ()
		{
			RunEvent (417);
		}
		public void LS_event418 ()
		{
			RunEvent (418);
		}
		public void LS_event419 ()
		{
			RunEvent (419);
		}
		public void LS_event420 ()
		{
			RunEvent (420);
		}
		public void LS_event421 ()
		{
			RunEvent (421);
		}
		public void LS_event422 ()
		{
			RunEvent (422);
		}
		public void LS_event423 ()
		{
			RunEvent (423);
		}
		public void LS_event424 ()
		{
			RunEvent (424);
		}
		public void LS_event425 ()
		{
			RunEvent (425);
		}
		public void LS_event426 ()
		{
			RunEvent (426);
		}
		public void LS_event427 ()
		{
			RunEvent (427);
		}
		public void LS_event428 ()
		{
			RunEvent (428);
		}
		public void LS_event429 ()
		{
			RunEvent (429);
		}
		public void LS_event430 ()
		{
			RunEvent (430);
		}
		public void LS_event431 ()
		{
			RunEvent (431);
		}
		public void LS_event432 ()
		{
			RunEvent (432);
		}
		public void LS_event433 ()
		{
			RunEvent (433);
		}
		public void LS_event434 ()
		{
			RunEvent (434);
		}
		public void LS_event435 ()
		{
			RunEvent (435);
		}
		public void LS_event436 ()
		{
			RunEvent (436);
		}
		public void LS_event437 ()
		{
			RunEvent (437);
		}
		public void LS_event438 ()
		{
			RunEvent (438);
		}
		public void LS_event439 ()
		{
			RunEvent (439);
		}
		public void LS_event440 ()
		{
			RunEvent (440);
		}
		public void LS_event441 ()
		{
			RunEvent (441);
		}
		public void LS_event442 ()
		{
			RunEvent (442);
		}
		public void LS_event443 ()
		{
			RunEvent (443);
		}
		public void LS_event444 ()
		{
			RunEvent (444);
		}
		public void LS_event445 ()
		{
			RunEvent (445);
		}
		public void LS_event446 ()
		{
			RunEvent (446);
		}
		public void LS_event447 ()
		{
			RunEvent (447);
		}
		public void LS_event448 ()
		{
			RunEvent (448);
		}
		public void LS_event449 ()
		{
			RunEvent (449);
		}
		/// <summary>
		/// Keys need not be filled in order. A table holding only keys 3 and 450 serves clicks here
		/// and on LS_event3, while a click on LS_event4 with the guards clear throws.
		/// </summary>
		public void LS_event450 ()
		{
			RunEvent (450);
		}
		public void LS_event451 ()
		{
			RunEvent (451);
		}
		public void LS_event452 ()
		{
			RunEvent (452);
		}
		public void LS_event453 ()
		{
			RunEvent (453);
		}
		public void LS_event454 ()
		{
			RunEvent (454);
		}
		public void LS_event455 ()
		{
			RunEvent (455);
		}
		public void LS_event456 ()
		{
			RunEvent (456);
		}
		public void LS_event457 ()
		{
			RunEvent (457);
		}
		public void LS_event458 ()
		{
			RunEvent (458);
		}
		public void LS_event459 ()
		{
			RunEvent (459);
		}
		public void LS_event460 ()
		{
			RunEvent (460);
		}
		public void LS_event461 ()
		{
			RunEvent (461);
		}
		public void LS_event462 ()
		{
			RunEvent (462);
		}
		public void LS_event463 ()
		{
			RunEvent (463);
		}
		public void LS_event464 ()
		{
			RunEvent (464);
		}
		public void LS_event465 ()
		{
			RunEvent (465);
		}
		public void LS_event466 ()
		{
			RunEvent (466);
		}
		public void LS_event467 ()
		{
			RunEvent (467);
		}
		public void LS_event468 ()
		{
			RunEvent (468);
		}
		public void LS_event469 ()
		{
			RunEvent (469);
		}
		public void LS_event470 ()
		{
			RunEvent (470);
		}
		public void LS_event471 ()
		{
			RunEvent (471);
		}
		public void LS_event472 ()
		{
			RunEvent (472);
		}
		public void LS_event473 ()
		{
			RunEvent (473);
		}
		public void LS_event474 ()
		{
			RunEvent (474);
		}
		public void LS_event475 ()
		{
			RunEvent (475);
		}
		public void LS_event476 ()
		{
			RunEvent (476);
		}
		public void LS_event477 ()
		{
			RunEvent (477);
		}
		public void LS_event478 ()
		{
			RunEvent (478);
		}
		public void LS_event479 ()
		{
			RunEvent (479);
		}
		public void LS_event480 ()
		{
			RunEvent (480);
		}
		public void LS_event481 ()
		{
			RunEvent (481);
		}
		public void LS_event482 ()
		{
			RunEvent (482);
		}
		public void LS_event483 ()
		{
			RunEvent (483);
		}
		public void LS_event484 ()
		{
			RunEvent (484);
		}
		public void LS_event485 ()
		{
			RunEvent (485);
		}
		public void LS_event486 ()
		{
			RunEvent (486);
		}
		public void LS_event487 ()
		{
			RunEvent (487);
		}
		public void LS_event488 ()
		{
			RunEvent (488);
		}
		public void LS_event489 ()
		{
			RunEvent (489);
		}
		public void LS_event490 ()
		{
			RunEvent (490);
		}
		public void LS_event491 ()
		{
			RunEvent (491);
		}
		public void LS_event492 ()
		{
			RunEvent (492);
		}
		public void LS_event493 ()
		{
			RunEvent (493);
		}
		public void LS_event494 ()
		{
			RunEvent (494);
		}
		public void LS_event495 ()
		{
			RunEvent (495);
		}
		public void LS_event496 ()
		{
			RunEvent (496);
		}
		public void LS_event497 ()
		{
			RunEvent (497);
		}
		public void LS_event498 ()
		{
			RunEvent (498);
		}
		public void LS_event499 ()
		{
			RunEvent (499);
		}
		/// <summary>
		/// A callback that removes key 500 from the table while running still finishes, because the
		/// delegate was fetched before the call. The next click here with the guards clear throws
		/// until the key is stored again.
		/// </summary>
		public void LS_event500 ()
		{
			RunEvent (500);
		}
		public void LS_event501 ()
		{
			RunEvent (501);
		}
		public void LS_event502 ()
		{
			RunEvent (502);
		}
		public void LS_event503 ()
		{
			RunEvent (503);
		}
		public void LS_event504 ()
		{
			RunEvent (504);
		}
		public void LS_event505 ()
		{
			RunEvent (505);
		}
		public void LS_event506 ()
		{
			RunEvent (506);
		}
		public void LS_event507 ()
		{
			RunEvent (507);
		}
		public void LS_event508 ()
		{
			RunEvent (508);
		}
		public void LS_event509 ()
		{
			RunEvent (509);
		}
		public void LS_event510 ()
		{
			RunEvent (510);
		}
		public void LS_event511 ()
		{
			RunEvent (511);
		}
		public void LS_event512 ()
		{
			RunEvent (512);
		}
		public void LS_event513 ()
		{
			RunEvent (513);
		}
		public void LS_event514 ()
		{
			RunEvent (514);
		}
		public void LS_event515 ()
		{
			RunEvent (515);
		}
		public void LS_event516 ()
		{
			RunEvent (516);
		}
		public void LS_event517 ()
		{
			RunEvent (517);
		}
		public void LS_event518 ()
		{
			RunEvent (518);
		}
		public void LS_event519 ()
		{
			RunEvent (519);
		}
		public void LS_event520 ()
		{
			RunEvent (520);
		}
		public void LS_event521 ()
		{
			RunEvent (521);
		}
		public void LS_event522 ()
		{
			RunEvent (522);
		}
		public void LS_event523 ()
		{
			RunEvent (523);
		}
		public void LS_event524 ()
		{
			RunEvent (524);
		}
		public void LS_event525 ()
		{
			RunEvent (525);
		}
		public void LS_event526 ()
		{
			RunEvent (526);
		}
		public void LS_event527 ()
		{
			RunEvent (527);
		}
		public void LS_event528 ()
		{
			RunEvent (528);
		}
		public void LS_event529 ()
		{
			RunEvent (529);
		}
		public void LS_event530 ()
		{
			RunEvent (530);
		}
		public void LS_event531 ()
		{
			RunEvent (531);
		}
		public void LS_event532 ()
		{
			RunEvent (532);
		}
		public void LS_event533 ()
		{
			RunEvent (533);
		}
		public void LS_event534 ()
		{
			RunEvent (534);
		}
		public void LS_event535 ()
		{
			RunEvent (535);
		}
		public void LS_event536 ()
		{
			RunEvent (536);
		}
		public void LS_event537 ()
		{
			RunEvent (537);
		}
		public void LS_event538 ()
		{
			RunEvent (538);
		}
		public void LS_event539 ()
		{
			RunEvent (539);
		}
		public void LS_event540 ()
		{
			RunEvent (540);
		}
		public void LS_event541 ()
		{
			RunEvent (541);
		}
		public void LS_event542 ()
		{
			RunEvent (542);
		}
		public void LS_event543 ()
		{
			RunEvent (543);
		}
		public void LS_event544 ()
		{
			RunEvent (544);
		}
		public void LS_event545 ()
		{
			RunEvent (545);
		}
		public void LS_event546 ()
		{
			RunEvent (546);
		}
		public void LS_event547 ()
		{
			RunEvent (547);
		}
		public void LS_event548 ()
		{
			RunEvent (548);
		}
		public void LS_event549 ()
		{
			RunEvent (549);
		}
		/// <summary>
		/// Disabling this component does not stop this method from running a callback when it is
		/// called, because RunEvent never looks at enabled. Disabling only stops this copy's Update
		/// from draining wait.
		/// </summary>
		public void LS_event550 ()
		{
			RunEvent (550);
		}
		public void LS_event551 ()
		{
			RunEvent (551);
		}
		public void LS_event552 ()
		{
			RunEvent (552);
		}
		public void LS_event553 ()
		{
			RunEvent (553);
		}
		public void LS_event554 ()
		{
			RunEvent (554);
		}
		public void LS_event555 ()
		{
			RunEvent (555);
		}
		public void LS_event556 ()
		{
			RunEvent (556);
		}
		public void LS_event557 ()
		{
			RunEvent (557);
		}
		public void LS_event558 ()
		{
			RunEvent (558);
		}
		public void LS_event559 ()
		{
			RunEvent (559);
		}
		public void LS_event560 ()
		{
			RunEvent (560);
		}
		public void LS_event561 ()
		{
			RunEvent (561);
		}
		public void LS_event562 ()
		{
			RunEvent (562);
		}
		public void LS_event563 ()
		{
			RunEvent (563);
		}
		public void LS_event564 ()
		{
			RunEvent (564);
		}
		public void LS_event565 ()
		{
			RunEvent (565);
		}
		public void LS_event566 ()
		{
			RunEvent (566);
		}
		public void LS_event567 ()
		{
			RunEvent (567);
		}
		public void LS_event568 ()
		{
			RunEvent (568);
		}
		public void LS_event569 ()
		{
			RunEvent (569);
		}
		public void LS_event570 ()
		{
			RunEvent (570);
		}
		public void LS_event571 ()
		{
			RunEvent (571);
		}
		public void LS_event572 ()
		{
			RunEvent (572);
		}
		public void LS_event573 ()
		{
			RunEvent (573);
		}
		public void LS_event574 ()
		{
			RunEvent (574);
		}
		public void LS_event575 ()
		{
			RunEvent (575);
		}
		public void LS_event576 ()
		{
			RunEvent (576);
		}
		public void LS_event577 ()
		{
			RunEvent (577);
		}
		public void LS_event578 ()
		{
			RunEvent (578);
		}
		public void LS_event579 ()
		{
			RunEvent (579);
		}
		public void LS_event580 ()
		{
			RunEvent (580);
		}
		public void LS_event581 ()
		{
			RunEvent (581);
		}
		public void LS_event582 ()
		{
			RunEvent (582);
		}
		public void LS_event583 ()
		{
			RunEvent (583);
		}
		public void LS_event584 ()
		{
			RunEvent (584);
		}
		public void LS_event585 ()
		{
			RunEvent (585);
		}
		public void LS_event586 ()
		{
			RunEvent (586);
		}
		public void LS_event587 ()
		{
			RunEvent (587);
		}
		public void LS_event588 ()
		{
			RunEvent (588);
		}
		public void LS_event589 ()
		{
			RunEvent (589);
		}
		public void LS_event590 ()
		{
			RunEvent (590);
		}
		public void LS_event591 ()
		{
			RunEvent (591);
		}
		public void LS_event592 ()
		{
			RunEvent (592);
		}
		public void LS_event593 ()
		{
			RunEvent (593);
		}
		public void LS_event594 ()
		{
			RunEvent (594);
		}
		public void LS_event595 ()
		{
			RunEvent (595);
		}
		public void LS_event596 ()
		{
			RunEvent (596);
		}
		public void LS_event597 ()
		{
			RunEvent (597);
		}
		public void LS_event598 ()
		{
			RunEvent (598);
		}
		public void LS_event599 ()
		{
			RunEvent (599);
		}
		/// <summary>
		/// Replacing the whole events field with a new dictionary empties the table for every key
		/// at once. A click here with the guards clear then throws until key 600 is stored in the
		/// new one. Code still holding the old dictionary keeps adding to a table RunEvent no
		/// longer reads.
		/// </summary>
		public void LS_event600 ()
		{
			RunEvent (600);
		}
		public void LS_event601 ()
		{
			RunEvent (601);
		}
		public void LS_event602 ()
		{
			RunEvent (602);
		}
		public void LS_event603 ()
		{
			RunEvent (603);
		}
		public void LS_event604 ()
		{
			RunEvent (604);
		}
		public void LS_event605 ()
		{
			RunEvent (605);
		}
		public void LS_event606 ()
		{
			RunEvent (606);
		}
		public void LS_event607 ()
		{
			RunEvent (607);
		}
		public void LS_event608 ()
		{
			RunEvent (608);
		}
		public void LS_event609 ()
		{
			RunEvent (609);
		}
		public void LS_event610 ()
		{
			RunEvent (610);
		}
		public void LS_event611 ()
		{
			RunEvent (611);
		}
		public void LS_event612 ()
		{
			RunEvent (612);
		}
		public void LS_event613 ()
		{
			RunEvent (613);
		}
		public void LS_event614 ()
		{
			RunEvent (614);
		}
		public void LS_event615 ()
		{
			RunEvent (615);
		}
		public void LS_event616 ()
		{
			RunEvent (616);
		}
		public void LS_event617 ()
		{
			RunEvent (617);
		}
		public void LS_event618 ()
		{
			RunEvent (618);
		}
		public void LS_event619 ()
		{
			RunEvent (619);
		}
		public void LS_event620 ()
		{
			RunEvent (620);
		}
		public void LS_event621 ()
		{
			RunEvent (621);
		}
		public void LS_event622 ()
		{
			RunEvent (622);
		}
		public void LS_event623 ()
		{
			RunEvent (623);
		}
		public void LS_event624 ()
		{
			RunEvent (624);
		}
		public void LS_event625 ()
		{
			RunEvent (625);
		}
		public void LS_event626 ()
		{
			RunEvent (626);
		}
		public void LS_event627 ()
		{
			RunEvent (627);
		}
		public void LS_event628 ()
		{
			RunEvent (628);
		}
		public void LS_event629 ()
		{
			RunEvent (629);
		}
		public void LS_event630 ()
		{
			RunEvent (630);
		}
		public void LS_event631 ()
		{
			RunEvent (631);
		}
		public void LS_event632 ()
		{
			RunEvent (632);
		}
		public void LS_event633 ()
		{
			RunEvent (633);
		}
		public void LS_event634 ()
		{
			RunEvent (634);
		}
		public void LS_event635 ()
		{
			RunEvent (635);
		}
		public void LS_event636 ()
		{
			RunEvent (636);
		}
		public void LS_event637 ()
		{
			RunEvent (637);
		}
		public void LS_event638 ()
		{
			RunEvent (638);
		}
		public void LS_event639 ()
		{
			RunEvent (639);
		}
		public void LS_event640 ()
		{
			RunEvent (640);
		}
		public void LS_event641 ()
		{
			RunEvent (641);
		}
		public void LS_event642 ()
		{
			RunEvent (642);
		}
		public void LS_event643 ()
		{
			RunEvent (643);
		}
		public void LS_event644 ()
		{
			RunEvent (644);
		}
		public void LS_event645 ()
		{
			RunEvent (645);
		}
		public void LS_event646 ()
		{
			RunEvent (646);
		}
		public void LS_event647 ()
		{
			RunEvent (647);
		}
		public void LS_event648 ()
		{
			RunEvent (648);
		}
		public void LS_event649 ()
		{
			RunEvent (649);
		}
		/// <summary>
		/// Besides the key, the only inputs are the three L2.Control flags and the wait timer, and
		/// none depends on which method was clicked. Any state that blocks this method blocks all
		/// 1500 alike.
		/// </summary>
		public void LS_event650 ()
		{
			RunEvent (650);
		}
		public void LS_event651 ()
		{
			RunEvent (651);
		}
		public void LS_event652 ()
		{
			RunEvent (652);
		}
		public void LS_event653 ()
		{
			RunEvent (653);
		}
		public void LS_event654 ()
		{
			RunEvent (654);
		}
		public void LS_event655 ()
		{
			RunEvent (655);
		}
		public void LS_event656 ()
		{
			RunEvent (656);
		}
		public void LS_event657 ()
		{
			RunEvent (657);
		}
		public void LS_event658 ()
		{
			RunEvent (658);
		}
		public void LS_event659 ()
		{
			RunEvent (659);
		}
		public void LS_event660 ()
		{
			RunEvent (660);
		}
		public void LS_event661 ()
		{
			RunEvent (661);
		}
		public void LS_event662 ()
		{
			RunEvent (662);
		}
		public void LS_event663 ()
		{
			RunEvent (663);
		}
		public void LS_event664 ()
		{
			RunEvent (664);
		}
		public void LS_event665 ()
		{
			RunEvent (665);
		}
		public void LS_event666 ()
		{
			RunEvent (666);
		}
		public void LS_event667 ()
		{
			RunEvent (667);
		}
		public void LS_event668 ()
		{
			RunEvent (668);
		}
		public void LS_event669 ()
		{
			RunEvent (669);
		}
		public void LS_event670 ()
		{
			RunEvent (670);
		}
		public void LS_event671 ()
		{
			RunEvent (671);
		}
		public void LS_event672 ()
		{
			RunEvent (672);
		}
		public void LS_event673 ()
		{
			RunEvent (673);
		}
		public void LS_event674 ()
		{
			RunEvent (674);
		}
		public void LS_event675 ()
		{
			RunEvent (675);
		}
		public void LS_event676 ()
		{
			RunEvent (676);
		}
		public void LS_event677 ()
		{
			RunEvent (677);
		}
		public void LS_event678 ()
		{
			RunEvent (678);
		}
		public void LS_event679 ()
		{
			RunEvent (679);
		}
		public void LS_event680 ()
		{
			RunEvent (680);
		}
		public void LS_event681 ()
		{
			RunEvent (681);
		}
		public void LS_event682 ()
		{
			RunEvent (682);
		}
		public void LS_event683 ()
		{
			RunEvent (683);
		}
		public void LS_event684 ()
		{
			RunEvent (684);
		}
		public void LS_event685 ()
		{
			RunEvent (685);
		}
		public void LS_event686 ()
		{
			RunEvent (686);
		}
		public void LS_event687 ()
		{
			RunEvent (687);
		}
		public void LS_event688 ()
		{
			RunEvent (688);
		}
		public void LS_event689 ()
		{
			RunEvent (689);
		}
		public void LS_event690 ()
		{
			RunEvent (690);
		}
		public void LS_event691 ()
		{
			RunEvent (691);
		}
		public void LS_event692 ()
		{
			RunEvent (692);
		}
		public void LS_event693 ()
		{
			RunEvent (693);
		}
		public void LS_event694 ()
		{
			RunEvent (694);
		}
		public void LS_event695 ()
		{
			RunEvent (695);
		}
		public void LS_event696 ()
		{
			RunEvent (696);
		}
		public void LS_event697 ()
		{
			RunEvent (697);
		}
		public void LS_event698 ()
		{
			RunEvent (698);
		}
		public void LS_event699 ()
		{
			RunEvent (699);
		}
		/// <summary>
		/// Timing example at 30 frames per second, with delta time about 0.033: a wait of 0.1 set
		/// by a callback reads about 0.067, then 0.033. The third subtraction lands at or just
		/// around zero, so float rounding decides whether a click here is accepted in the third or
		/// the fourth frame.
		/// </summary>
		public void LS_event700 ()
		{
			RunEvent (700);
		}
		public void LS_event701 ()
		{
			RunEvent (701);
		}
		public void LS_event702 ()
		{
			RunEvent (702);
		}
		public void LS_event703 ()
		{
			RunEvent (703);
		}
		public void LS_event704 ()
		{
			RunEvent (704);
		}
		public void LS_event705 ()
		{
			RunEvent (705);
		}
		public void LS_event706 ()
		{
			RunEvent (706);
		}
		public void LS_event707 ()
		{
			RunEvent (707);
		}
		public void LS_event708 ()
		{
			RunEvent (708);
		}
		public void LS_event709 ()
		{
			RunEvent (709);
		}
		public void LS_event710 ()
		{
			RunEvent (710);
		}
		public void LS_event711 ()
		{
			RunEvent (711);
		}
		public void LS_event712 ()
		{
			RunEvent (712);
		}
		public void LS_event713 ()
		{
			RunEvent (713);
		}
		public void LS_event714 ()
		{
			RunEvent (714);
		}
		public void LS_event715 ()
		{
			RunEvent (715);
		}
		public void LS_event716 ()
		{
			RunEvent (716);
		}
		public void LS_event717 ()
		{
			RunEvent (717);
		}
		public void LS_event718 ()
		{
			RunEvent (718);
		}
		public void LS_event719 ()
		{
			RunEvent (719);
		}
		public void LS_event720 ()
		{
			RunEvent (720);
		}
		public void LS_event721 ()
		{
			RunEvent (721);
		}
		public void LS_event722 ()
		{
			RunEvent (722);
		}
		public void LS_event723 ()
		{
			RunEvent (723);
		}
		public void LS_event724 ()
		{
			RunEvent (724);
		}
		public void LS_event725 ()
		{
			RunEvent (725);
		}
		public void LS_event726 ()
		{
			RunEvent (726);
		}
		public void LS_event727 ()
		{
			RunEvent (727);
		}
		public void LS_event728 ()
		{
			RunEvent (728);
		}
		public void LS_event729 ()
		{
			RunEvent (729);
		}
		public void LS_event730 ()
		{
			RunEvent (730);
		}
		public void LS_event731 ()
		{
			RunEvent (731);
		}
		public void LS_event732 ()
		{
			RunEvent (732);
		}
		public void LS_event733 ()
		{
			RunEvent (733);
		}
		public void LS_event734 ()
		{
			RunEvent (734);
		}
		public void LS_event735 ()
		{
			RunEvent (735);
		}
		public void LS_event736 ()
		{
			RunEvent (736);
		}
		public void LS_event737 ()
		{
			RunEvent (737);
		}
		public void LS_event738 ()
		{
			RunEvent (738);
		}
		public void LS_event739 ()
		{
			RunEvent (739);
		}
		public void LS_event740 ()
		{
			RunEvent (740);
		}
		public void LS_event741 ()
		{
			RunEvent (741);
		}
		public void LS_event742 ()
		{
			RunEvent (742);
		}
		public void LS_event743 ()
		{
			RunEvent (743);
		}
		public void LS_event744 ()
		{
			RunEvent (744);
		}
		public void LS_event745 ()
		{
			RunEvent (745);
		}
		public void LS_event746 ()
		{
			RunEvent (746);
		}
		public void LS_event747 ()
		{
			RunEvent (747);
		}
		public void LS_event748 ()
		{
			RunEvent (748);
		}
		public void LS_event749 ()
		{
			RunEvent (749);
		}
		/// <summary>
		/// A callback that sets one of the L2.Control flags blocks clicks until the flag is cleared
		/// elsewhere. Unlike wait, no code in this class ever changes those flags; it only reads
		/// them.
		/// </summary>
		public void LS_event750 ()
		{
			RunEvent (750);
		}
		public void LS_event751 ()
		{
			RunEvent (751);
		}
		public void LS_event752 ()
		{
			RunEvent (752);
		}
		public void LS_event753 ()
		{
			RunEvent (753);
		}
		public void LS_event754 ()
		{
			RunEvent (754);
		}
		public void LS_event755 ()
		{
			RunEvent (755);
		}
		public void LS_event756 ()
		{
			RunEvent (756);
		}
		public void LS_event757 ()
		{
			RunEvent (757);
		}
		public void LS_event758 ()
		{
			RunEvent (758);
		}
		public void LS_event759 ()
		{
			RunEvent (759);
		}
		public void LS_event760 ()
		{
			RunEvent (760);
		}
		public void LS_event761 ()
		{
			RunEvent (761);
		}
		public void LS_event762 ()
		{
			RunEvent (762);
		}
		public void LS_event763 ()
		{
			RunEvent (763);
		}
		public void LS_event764 ()
		{
			RunEvent (764);
		}
		public void LS_event765 ()
		{
			RunEvent (765);
		}
		public void LS_event766 ()
		{
			RunEvent (766);
		}
		public void LS_event767 ()
		{
			RunEvent (767);
		}
		public void LS_event768 ()
		{
			RunEvent (768);
		}
		public void LS_event769 ()
		{
			RunEvent (769);
		}
		public void LS_event770 ()
		{
			RunEvent (770);
		}
		public void LS_event771 ()
		{
			RunEvent (771);
		}
		public void LS_event772 ()
		{
			RunEvent (772);
		}
		public void LS_event773 ()
		{
			RunEvent (773);
		}
		public void LS_event774 ()
		{
			RunEvent (774);
		}
		public void LS_event775 ()
		{
			RunEvent (775);
		}
		public void LS_event776 ()
		{
			RunEvent (776);
		}
		public void LS_event777 ()
		{
			RunEvent (777);
		}
		public void LS_event778 ()
		{
			RunEvent (778);
		}
		public void LS_event779 ()
		{
			RunEvent (779);
		}
		public void LS_event780 ()
		{
			RunEvent (780);
		}
		public void LS_event781 ()
		{
			RunEvent (781);
		}
		public void LS_event782 ()
		{
			RunEvent (782);
		}
		public void LS_event783 ()
		{
			RunEvent (783);
		}
		public void LS_event784 ()
		{
			RunEvent (784);
		}
		public void LS_event785 ()
		{
			RunEvent (785);
		}
		public void LS_event786 ()
		{
			RunEvent (786);
		}
		public void LS_event787 ()
		{
			RunEvent (787);
		}
		public void LS_event788 ()
		{
			RunEvent (788);
		}
		public void LS_event789 ()
		{
			RunEvent (789);
		}
		public void LS_event790 ()
		{
			RunEvent (790);
		}
		public void LS_event791 ()
		{
			RunEvent (791);
		}
		public void LS_event792 ()
		{
			RunEvent (792);
		}
		public void LS_event793 ()
		{
			RunEvent (793);
		}
		public void LS_event794 ()
		{
			RunEvent (794);
		}
		public void LS_event795 ()
		{
			RunEvent (795);
		}
		public void LS_event796 ()
		{
			RunEvent (796);
		}
		public void LS_event797 ()
		{
			RunEvent (797);
		}
		public void LS_event798 ()
		{
			RunEvent (798);
		}
		public void LS_event799 ()
		{
			RunEvent (799);
		}
		/// <summary>
		/// Exceptions from the callback are caught neither here nor in RunEvent, so a throw reaches
		/// whatever invoked this method. Any state the callback changed before throwing, such as
		/// wait, stays changed.
		/// </summary>
		public void LS_event800 ()
		{
			RunEvent (800);
		}
		public void LS_event801 ()
		{
			RunEvent (801);
		}
		public void LS_event802 ()
		{
			RunEvent (802);
		}
		public void LS_event803 ()
		{
			RunEvent (803);
		}
		public void LS_event804 ()
		{
			RunEvent (804);
		}
		public void LS_event805 ()
		{
			RunEvent (805);
		}
		public void LS_event806 ()
		{
			RunEvent (806);
		}
		public void LS_event807 ()
		{
			RunEvent (807);
		}
		public void LS_event808 ()
		{
			RunEvent (808);
		}
		public void LS_event809 ()
		{
			RunEvent (809);
		}
		public void LS_event810 ()
		{
			RunEvent (810);
		}
		public void LS_event811 ()
		{
			RunEvent (811);
		}
		public void LS_event812 ()
		{
			RunEvent (812);
		}
		public void LS_event813 ()
		{
			RunEvent (813);
		}
		public void LS_event814 ()
		{
			RunEvent (814);
		}
		public void LS_event815 ()
		{
			RunEvent (815);
		}
		public void LS_event816 ()
		{
			RunEvent (816);
		}
		public void LS_event817 ()
		{
			RunEvent (817);
		}
		public void LS_event818 ()
		{
			RunEvent (818);
		}
		public void LS_event819 ()
		{
			RunEvent (819);
		}
		public void LS_event820 ()
		{
			RunEvent (820);
		}
		public void LS_event821 ()
		{
			RunEvent (821);
		}
		public void LS_event822 ()
		{
			RunEvent (822);
		}
		public void LS_event823 ()
		{
			RunEvent (823);
		}
		public void LS_event824 ()
		{
			RunEvent (824);
		}
		public void LS_event825 ()
		{
			RunEvent (825);
		}
		public void LS_event826 ()
		{
			RunEvent (826);
		}
		public void LS_event827 ()
		{
			RunEvent (827);
		}
		public void LS_event828 ()
		{
			RunEvent (828);
		}
		public void LS_event829 ()
		{
			RunEvent (829);
		}
		public void LS_event830 ()
		{
			RunEvent (830);
		}
		public void LS_event831 ()
		{
			RunEvent (831);
		}
		public void LS_event832 ()
		{
			RunEvent (832);
		}
		public void LS_event833 ()
		{
			RunEvent (833);
		}
		public void LS_event834 ()
		{
			RunEvent (834);
		}
		public void LS_event835 ()
		{
			RunEvent (835);
		}
		public void LS_event836 ()
		{
			RunEvent (836);
		}
		public void LS_event837 ()
		{
			RunEvent (837);
		}
		public void LS_event838 ()
		{
			RunEvent (838);
		}
		public void LS_event839 ()
		{
			RunEvent (839);
		}
		public void LS_event840 ()
		{
			RunEvent (840);
		}
		public void LS_event841 ()
		{
			RunEvent (841);
		}
		public void LS_event842 ()
		{
			RunEvent (842);
		}
		public void LS_event843 ()
		{
			RunEvent (843);
		}
		public void LS_event844 ()
		{
			RunEvent (844);
		}
		public void LS_event845 ()
		{
			RunEvent (845);
		}
		public void LS_event846 ()
		{
			RunEvent (846);
		}
		public void LS_event847 ()
		{
			RunEvent (847);
		}
		public void LS_event848 ()
		{
			RunEvent (848);
		}
		public void LS_event849 ()
		{
			RunEvent (849);
		}
		public void LS_event850 ()
		{
			RunEvent (850);
		}
		public void LS_event851 ()
		{
			RunEvent (851);
		}
		public void LS_event852 ()
		{
			RunEvent (852);
		}
		public void LS_event853 ()
		{
			RunEvent (853);
		}
		public void LS_event854 ()
		{
			RunEvent (854);
		}
		public void LS_event855 ()
		{
			RunEvent (855);
		}
		public void LS_event856 ()
		{
			RunEvent (856);
		}
		public void LS_event857 ()
		{
			RunEvent (857);
		}
		public void LS_event858 ()
		{
			RunEvent (858);
		}
		public void LS_event859 ()
		{
			RunEvent (859);
		}
		public void LS_event860 ()
		{
			RunEvent (860);
		}
		public void LS_event861 ()
		{
			RunEvent (861);
		}
		public void LS_event862 ()
		{
			RunEvent (862);
		}
		public void LS_event863 ()
		{
			RunEvent (863);
		}
		public void LS_event864 ()
		{
			RunEvent (864);
		}
		public void LS_event865 ()
		{
			RunEvent (865);
		}
		public void LS_event866 ()
		{
			RunEvent (866);
		}
		public void LS_event867 ()
		{
			RunEvent (867);
		}
		public void LS_event868 ()
		{
			RunEvent (868);
		}
		public void LS_event869 ()
		{
			RunEvent (869);
		}
		public void LS_event870 ()
		{
			RunEvent (870);
		}
		public void LS_event871 ()
		{
			RunEvent (871);
		}
		public void LS_event872 ()
		{
			RunEvent (872);
		}
		public void LS_event873 ()
		{
			RunEvent (873);
		}
		public void LS_event874 ()
		{
			RunEvent (874);
		}
		public void LS_event875 ()
		{
			RunEvent (875);
		}
		public void LS_event876 ()
		{
			RunEvent (876);
		}
		public void LS_event877 ()
		{
			RunEvent (877);
		}
		public void LS_event878 ()
		{
			RunEvent (878);
		}
		public void LS_event879 ()
		{
			RunEvent (879);
		}
		public void LS_event880 ()
		{
			RunEvent (880);
		}
		public void LS_event881 ()
		{
			RunEvent (881);
		}
		public void LS_event882 ()
		{
			RunEvent (882);
		}
		public void LS_event883 ()
		{
			RunEvent (883);
		}
		public void LS_event884 ()
		{
			RunEvent (884);
		}
		public void LS_event885 ()
		{
			RunEvent (885);
		}
		public void LS_event886 ()
		{
			RunEvent (886);
		}
		public void LS_event887 ()
		{
			RunEvent (887);
		}
		public void LS_event888 ()
		{
			RunEvent (888);
		}
		public void LS_event889 ()
		{
			RunEvent (889);
		}
		public void LS_event890 ()
		{
			RunEvent (890);
		}
		public void LS_event891 ()
		{
			RunEvent (891);
		}
		public void LS_event892 ()
		{
			RunEvent (892);
		}
		public void LS_event893 ()
		{
			RunEvent (893);
		}
		public void LS_event894 ()
		{
			RunEvent (894);
		}
		public void LS_event895 ()
		{
			RunEvent (895);
		}
		public void LS_event896 ()
		{
			RunEvent (896);
		}
		public void LS_event897 ()
		{
			RunEvent (897);
		}
		public void LS_event898 ()
		{
			RunEvent (898);
		}
		public void LS_event899 ()
		{
			RunEvent (899);
		}
		/// <summary>
		/// Wait is checked before the callback runs, so a callback that raises wait is never
		/// blocked by its own change. The change blocks the next call, even one made from inside
		/// the callback.
		/// </summary>
		public void LS_event900 ()
		{
			RunEvent (900);
		}
		public void LS_event901 ()
		{
			RunEvent (901);
		}
		public void LS_event902 ()
		{
			RunEvent (902);
		}
		public void LS_event903 ()
		{
			RunEvent (903);
		}
		public void LS_event904 ()
		{
			RunEvent (904);
		}
		public void LS_event905 ()
		{
			RunEvent (905);
		}
		public void LS_event906 ()
		{
			RunEvent (906);
		}
		public void LS_event907 ()
		{
			RunEvent (907);
		}
		public void LS_event908 ()
		{
			RunEvent (908);
		}
		public void LS_event909 ()
		{
			RunEvent (909);
		}
		public void LS_event910 ()
		{
			RunEvent (910);
		}
		public void LS_event911 ()
		{
			RunEvent (911);
		}
		public void LS_event912 ()
		{
			RunEvent (912);
		}
		public void LS_event913 ()
		{
			RunEvent (913);
		}
		public void LS_event914 ()
		{
			RunEvent (914);
		}
		public void LS_event915 ()
		{
			RunEvent (915);
		}
		public void LS_event916 ()
		{
			RunEvent (916);
		}
		public void LS_event917 ()
		{
			RunEvent (917);
		}
		public void LS_event918 ()
		{
			RunEvent (918);
		}
		public void LS_event919 ()
		{
			RunEvent (919);
		}
		public void LS_event920 ()
		{
			RunEvent (920);
		}
		public void LS_event921 ()
		{
			RunEvent (921);
		}
		public void LS_event922 ()
		{
			RunEvent (922);
		}
		public void LS_event923 ()
		{
			RunEvent (923);
		}
		public void LS_event924 ()
		{
			RunEvent (924);
		}
		public void LS_event925 ()
		{
			RunEvent (925);
		}
		public void LS_event926 ()
		{
			RunEvent (926);
		}
		public void LS_event927 ()
		{
			RunEvent (927);
		}
		public void LS_event928 ()
		{
			RunEvent (928);
		}
		public void LS_event929 ()
		{
			RunEvent (929);
		}
		public void LS_event930 ()
		{
			RunEvent (930);
		}
		public void LS_event931 ()
		{
			RunEvent (931);
		}
		public void LS_event932 ()
		{
			RunEvent (932);
		}
		public void LS_event933 ()
		{
			RunEvent (933);
		}
		public void LS_event934 ()
		{
			RunEvent (934);
		}
		public void LS_event935 ()
		{
			RunEvent (935);
		}
		public void LS_event936 ()
		{
			RunEvent (936);
		}
		public void LS_event937 ()
		{
			RunEvent (937);
		}
		public void LS_event938 ()
		{
			RunEvent (938);
		}
		public void LS_event939 ()
		{
			RunEvent (939);
		}
		public void LS_event940 ()
		{
			RunEvent (940);
		}
		public void LS_event941 ()
		{
			RunEvent (941);
		}
		public void LS_event942 ()
		{
			RunEvent (942);
		}
		public void LS_event943 ()
		{
			RunEvent (943);
		}
		public void LS_event944 ()
		{
			RunEvent (944);
		}
		public void LS_event945 ()
		{
			RunEvent (945);
		}
		public void LS_event946 ()
		{
			RunEvent (946);
		}
		public void LS_event947 ()
		{
			RunEvent (947);
		}
		public void LS_event948 ()
		{
			RunEvent (948);
		}
		public void LS_event949 ()
		{
			RunEvent (949);
		}
		/// <summary>
		/// SendMessage with this method's name reaches every component on the target GameObject
		/// that has a method of that name. With two receivers on one object, both call RunEvent, so
		/// the key-950 callback runs twice unless the first run raises wait or sets a flag.
		/// </summary>
		public void LS_event950 ()
		{
			RunEvent (950);
		}
		public void LS_event951 ()
		{
			RunEvent (951);
		}
		public void LS_event952 ()
		{
			RunEvent (952);
		}
		public void LS_event953 ()
		{
			RunEvent (953);
		}
		public void LS_event954 ()
		{
			RunEvent (954);
		}
		public void LS_event955 ()
		{
			RunEvent (955);
		}
		public void LS_event956 ()
		{
			RunEvent (956);
		}
		public void LS_event957 ()
		{
			RunEvent (957);
		}
		public void LS_event958 ()
		{
			RunEvent (958);
		}
		public void LS_event959 ()
		{
			RunEvent (959);
		}
		public void LS_event960 ()
		{
			RunEvent (960);
		}
		public void LS_event961 ()
		{
			RunEvent (961);
		}
		public void LS_event962 ()
		{
			RunEvent (962);
		}
		public void LS_event963 ()
		{
			RunEvent (963);
		}
		public void LS_event964 ()
		{
			RunEvent (964);
		}
		public void LS_event965 ()
		{
			RunEvent (965);
		}
		public void LS_event966 ()
		{
			RunEvent (966);
		}
		public void LS_event967 ()
		{
			RunEvent (967);
		}
		public void LS_event968 ()
		{
			RunEvent (968);
		}
		public void LS_event969 ()
		{
			RunEvent (969);
		}
		public void LS_event970 ()
		{
			RunEvent (970);
		}
		public void LS_event971 ()
		{
			RunEvent (971);
		}
		public void LS_event972 ()
		{
			RunEvent (972);
		}
		public void LS_event973 ()
		{
			RunEvent (973);
		}
		public void LS_event974 ()
		{
			RunEvent (974);
		}
		public void LS_event975 ()
		{
			RunEvent (975);
		}
		public void LS_event976 ()
		{
			RunEvent (976);
		}
		public void LS_event977 ()
		{
			RunEvent (977);
		}
		public void LS_event978 ()
		{
			RunEvent (978);
		}
		public void LS_event979 ()
		{
			RunEvent (979);
		}
		public void LS_event980 ()
		{
			RunEvent (980);
		}
		public void LS_event981 ()
		{
			RunEvent (981);
		}
		public void LS_event982 ()
		{
			RunEvent (982);
		}
		public void LS_event983 ()
		{
			RunEvent (983);
		}
		public void LS_event984 ()
		{
			RunEvent (984);
		}
		public void LS_event985 ()
		{
			RunEvent (985);
		}
		public void LS_event986 ()
		{
			RunEvent (986);
		}
		public void LS_event987 ()
		{
			RunEvent (987);
		}
		public void LS_event988 ()
		{
			RunEvent (988);
		}
		public void LS_event989 ()
		{
			RunEvent (989);
		}
		public void LS_event990 ()
		{
			RunEvent (990);
		}
		public void LS_event991 ()
		{
			RunEvent (991);
		}
		public void LS_event992 ()
		{
			RunEvent (992);
		}
		public void LS_event993 ()
		{
			RunEvent (993);
		}
		public void LS_event994 ()
		{
			RunEvent (994);
		}
		public void LS_event995 ()
		{
			RunEvent (995);
		}
		public void LS_event996 ()
		{
			RunEvent (996);
		}
		public void LS_event997 ()
		{
			RunEvent (997);
		}
		public void LS_event998 ()
		{
			RunEvent (998);
		}
		public void LS_event999 ()
		{
			RunEvent (999);
		}
		/// <summary>
		/// The chain from this method to the callback allocates nothing. The key is a constant int,
		/// Dictionary with int keys compares them without boxing, and the stored delegate is
		/// invoked as it is.
		/// </summary>
		public void LS_event1000 ()
		{
			RunEvent (1000);
		}
		public void LS_event1001 ()
		{
			RunEvent (1001);
		}
		public void LS_event1002 ()
		{
			RunEvent (1002);
		}
		public void LS_event1003 ()
		{
			RunEvent (1003);
		}
		public void LS_event1004 ()
		{
			RunEvent (1004);
		}
		public void LS_event1005 ()
		{
			RunEvent (1005);
		}
		public void LS_event1006 ()
		{
			RunEvent (1006);
		}
		public void LS_event1007 ()
		{
			RunEvent (1007);
		}
		public void LS_event1008 ()
		{
			RunEvent (1008);
		}
		public void LS_event1009 ()
		{
			RunEvent (1009);
		}
		public void LS_event1010 ()
		{
			RunEvent (1010);
		}
		public void LS_event1011 ()
		{
			RunEvent (1011);
		}
		public void LS_event1012 ()
		{
			RunEvent (1012);
		}
		public void LS_event1013 ()
		{
			RunEvent (1013);
		}
		public void LS_event1014 ()
		{
			RunEvent (1014);
		}
		public void LS_event1015 ()
		{
			RunEvent (1015);
		}
		public void LS_event1016 ()
		{
			RunEvent (1016);
		}
		public void LS_event1017 ()
		{
			RunEvent (1017);
		}
		public void LS_event1018 ()
		{
			RunEvent (1018);
		}
		public void LS_event1019 ()
		{
			RunEvent (1019);
		}
		public void LS_event1020 ()
		{
			RunEvent (1020);
		}
		public void LS_event1021 ()
		{
			RunEvent (1021);
		}
		public void LS_event1022 ()
		{
			RunEvent (1022);
		}
		public void LS_event1023 ()
		{
			RunEvent (1023);
		}
		public void LS_event1024 ()
		{
			RunEvent (1024);
		}
		public void LS_event1025 ()
		{
			RunEvent (1025);
		}
		public void LS_event1026 ()
		{
			RunEvent (1026);
		}
		public void LS_event1027 ()
		{
			RunEvent (1027);
		}
		public void LS_event1028 ()
		{
			RunEvent (1028);
		}
		public void LS_event1029 ()
		{
			RunEvent (1029);
		}
		public void LS_event1030 ()
		{
			RunEvent (1030);
		}
		public void LS_event1031 ()
		{
			RunEvent (1031);
		}
		public void LS_event1032 ()
		{
			RunEvent (1032);
		}
		public void LS_event1033 ()
		{
			RunEvent (1033);
		}
		public void LS_event1034 ()
		{
			RunEvent (1034);
		}
		public void LS_event1035 ()
		{
			RunEvent (1035);
		}
		public void LS_event1036 ()
		{
			RunEvent (1036);
		}
		public void LS_event1037 ()
		{
			RunEvent (1037);
		}
		public void LS_event1038 ()
		{
			RunEvent (1038);
		}
		public void LS_event1039 ()
		{
			RunEvent (1039);
		}
		public void LS_event1040 ()
		{
			RunEvent (1040);
		}
		public void LS_event1041 ()
		{
			RunEvent (1041);
		}
		public void LS_event1042 ()
		{
			RunEvent (1042);
		}
		public void LS_event1043 ()
		{
			RunEvent (1043);
		}
		public void LS_event1044 ()
		{
			RunEvent (1044);
		}
		public void LS_event1045 ()
		{
			RunEvent (1045);
		}
		public void LS_event1046 ()
		{
			RunEvent (1046);
		}
		public void LS_event1047 ()
		{
			RunEvent (1047);
		}
		public void LS_event1048 ()
		{
			RunEvent (1048);
		}
		public void LS_event1049 ()
		{
			RunEvent (1049);
		}
		public void LS_event1050 ()
		{
			RunEvent (1050);
		}
		public void LS_event1051 ()
		{
			RunEvent (1051);
		}
		public void LS_event1052 ()
		{
			RunEvent (1052);
		}
		public void LS_event1053 ()
		{
			RunEvent (1053);
		}
		public void LS_event1054 ()
		{
			RunEvent (1054);
		}
		public void LS_event1055 ()
		{
			RunEvent (1055);
		}
		public void LS_event1056 ()
		{
			RunEvent (1056);
		}
		public void LS_event1057 ()
		{
			RunEvent (1057);
		}
		public void LS_event1058 ()
		{
			RunEvent (1058);
		}
		public void LS_event1059 ()
		{
			RunEvent (1059);
		}
		public void LS_event1060 ()
		{
			RunEvent (1060);
		}
		public void LS_event1061 ()
		{
			RunEvent (1061);
		}
		public void LS_event1062 ()
		{
			RunEvent (1062);
		}
		public void LS_event1063 ()
		{
			RunEvent (1063);
		}
		public void LS_event1064 ()
		{
			RunEvent (1064);
		}
		public void LS_event1065 ()
		{
			RunEvent (1065);
		}
		public void LS_event1066 ()
		{
			RunEvent (1066);
		}
		public void LS_event1067 ()
		{
			RunEvent (1067);
		}
		public void LS_event1068 ()
		{
			RunEvent (1068);
		}
		public void LS_event1069 ()
		{
			RunEvent (1069);
		}
		public void LS_event1070 ()
		{
			RunEvent (1070);
		}
		public void LS_event1071 ()
		{
			RunEvent (1071);
		}
		public void LS_event1072 ()
		{
			RunEvent (1072);
		}
		public void LS_event1073 ()
		{
			RunEvent (1073);
		}
		public void LS_event1074 ()
		{
			RunEvent (1074);
		}
		public void LS_event1075 ()
		{
			RunEvent (1075);
		}
		public void LS_event1076 ()
		{
			RunEvent (1076);
		}
		public void LS_event1077 ()
		{
			RunEvent (1077);
		}
		public void LS_event1078 ()
		{
			RunEvent (1078);
		}
		public void LS_event1079 ()
		{
			RunEvent (1079);
		}
		public void LS_event1080 ()
		{
			RunEvent (1080);
		}
		public void LS_event1081 ()
		{
			RunEvent (1081);
		}
		public void LS_event1082 ()
		{
			RunEvent (1082);
		}
		public void LS_event1083 ()
		{
			RunEvent (1083);
		}
		public void LS_event1084 ()
		{
			RunEvent (1084);
		}
		public void LS_event1085 ()
		{
			RunEvent (1085);
		}
		public void LS_event1086 ()
		{
			RunEvent (1086);
		}
		public void LS_event1087 ()
		{
			RunEvent (1087);
		}
		public void LS_event1088 ()
		{
			RunEvent (1088);
		}
		public void LS_event1089 ()
		{
			RunEvent (1089);
		}
		public void LS_event1090 ()
		{
			RunEvent (1090);
		}
		public void LS_event1091 ()
		{
			RunEvent (1091);
		}
		public void LS_event1092 ()
		{
			RunEvent (1092);
		}
		public void LS_event1093 ()
		{
			RunEvent (1093);
		}
		public void LS_event1094 ()
		{
			RunEvent (1094);
		}
		public void LS_event1095 ()
		{
			RunEvent (1095);
		}
		public void LS_event1096 ()
		{
			RunEvent (1096);
		}
		public void LS_event1097 ()
		{
			RunEvent (1097);
		}
		public void LS_event1098 ()
		{
			RunEvent (1098);
		}
		public void LS_event1099 ()
		{
			RunEvent (1099);
		}
		public void LS_event1100 ()
		{
			RunEvent (1100);
		}
		public void LS_event1101 ()
		{
			RunEvent (1101);
		}
		public void LS_event1102 ()
		{
			RunEvent (1102);
		}
		public void LS_event1103 ()
		{
			RunEvent (1103);
		}
		public void LS_event1104 ()
		{
			RunEvent (1104);
		}
		public void LS_event1105 ()
		{
			RunEvent (1105);
		}
		public void LS_event1106 ()
		{
			RunEvent (1106);
		}
		public void LS_event1107 ()
		{
			RunEvent (1107);
		}
		public void LS_event1108 ()
		{
			RunEvent (1108);
		}
		public void LS_event1109 ()
		{
			RunEvent (1109);
		}
		public void LS_event1110 ()
		{
			RunEvent (1110);
		}
		public void LS_event1111 ()
		{
			RunEvent (1111);
		}
		public void LS_event1112 ()
		{
			RunEvent (1112);
		}
		public void LS_event1113 ()
		{
			RunEvent (1113);
		}
		public void LS_event1114 ()
		{
			RunEvent (1114);
		}
		public void LS_event1115 ()
		{
			RunEvent (1115);
		}
		public void LS_event1116 ()
		{
			RunEvent (1116);
		}
		public void LS_event1117 ()
		{
			RunEvent (1117);
		}
		public void LS_event1118 ()
		{
			RunEvent (1118);
		}
		public void LS_event1119 ()
		{
			RunEvent (1119);
		}
		public void LS_event1120 ()
		{
			RunEvent (1120);
		}
		public void LS_event1121 ()
		{
			RunEvent (1121);
		}
		public void LS_event1122 ()
		{
			RunEvent (1122);
		}
		public void LS_event1123 ()
		{
			RunEvent (1123);
		}
		public void LS_event1124 ()
		{
			RunEvent (1124);
		}
		public void LS_event1125 ()
		{
			RunEvent (1125);
		}
		public void LS_event1126 ()
		{
			RunEvent (1126);
		}
		public void LS_event1127 ()
		{
			RunEvent (1127);
		}
		public void LS_event1128 ()
		{
			RunEvent (1128);
		}
		public void LS_event1129 ()
		{
			RunEvent (1129);
		}
		public void LS_event1130 ()
		{
			RunEvent (1130);
		}
		public void LS_event1131 ()
		{
			RunEvent (1131);
		}
		public void LS_event1132 ()
		{
			RunEvent (1132);
		}
		public void LS_event1133 ()
		{
			RunEvent (1133);
		}
		public void LS_event1134 ()
		{
			RunEvent (1134);
		}
		public void LS_event1135 ()
		{
			RunEvent (1135);
		}
		public void LS_event1136 ()
		{
			RunEvent (1136);
		}
		public void LS_event1137 ()
		{
			RunEvent (1137);
		}
		public void LS_event1138 ()
		{
			RunEvent (1138);
		}
		public void LS_event1139 ()
		{
			RunEvent (1139);
		}
		public void LS_event1140 ()
		{
			RunEvent (1140);
		}
		public void LS_event1141 ()
		{
			RunEvent (1141);
		}
		public void LS_event1142 ()
		{
			RunEvent (1142);
		}
		public void LS_event1143 ()
		{
			RunEvent (1143);
		}
		public void LS_event1144 ()
		{
			RunEvent (1144);
		}
		public void LS_event1145 ()
		{
			RunEvent (1145);
		}
		public void LS_event1146 ()
		{
			RunEvent (1146);
		}
		public void LS_event1147 ()
		{
			RunEvent (1147);
		}
		public void LS_event1148 ()
		{
			RunEvent (1148);
		}
		public void LS_event1149 ()
		{
			RunEvent (1149);
		}
		/// <summary>
		/// Keys outside 0 to 1499 may still be stored in the table. No method in this class passes
		/// them, so callbacks under such keys never run through here.
		/// </summary>
		public void LS_event1150 ()
		{
			RunEvent (1150);
		}
		public void LS_event1151 ()
		{
			RunEvent (1151);
		}
		public void LS_event1152 ()
		{
			RunEvent (1152);
		}
		public void LS_event1153 ()
		{
			RunEvent (1153);
		}
		public void LS_event1154 ()
		{
			RunEvent (1154);
		}
		public void LS_event1155 ()
		{
			RunEvent (1155);
		}
		public void LS_event1156 ()
		{
			RunEvent (1156);
		}
		public void LS_event1157 ()
		{
			RunEvent (1157);
		}
		public void LS_event1158 ()
		{
			RunEvent (1158);
		}
		public void LS_event1159 ()
		{
			RunEvent (1159);
		}
		public void LS_event1160 ()
		{
			RunEvent (1160);
		}
		public void LS_event1161 ()
		{
			RunEvent (1161);
		}
		public void LS_event1162 ()
		{
			RunEvent (1162);
		}
		public void LS_event1163 ()
		{
			RunEvent (1163);
		}
		public void LS_event1164 ()
		{
			RunEvent (1164);
		}
		public void LS_event1165 ()
		{
			RunEvent (1165);
		}
		public void LS_event1166 ()
		{
			RunEvent (1166);
		}
		public void LS_event1167 ()
		{
			RunEvent (1167);
		}
		public void LS_event1168 ()
		{
			RunEvent (1168);
		}
		public void LS_event1169 ()
		{
			RunEvent (1169);
		}
		public void LS_event1170 ()
		{
			RunEvent (1170);
		}
		public void LS_event1171 ()
		{
			RunEvent (1171);
		}
		public void LS_event1172 ()
		{
			RunEvent (1172);
		}
		public void LS_event1173 ()
		{
			RunEvent (1173);
		}
		public void LS_event1174 ()
		{
			RunEvent (1174);
		}
		public void LS_event1175 ()
		{
			RunEvent (1175);
		}
		public void LS_event1176 ()
		{
			RunEvent (1176);
		}
		public void LS_event1177 ()
		{
			RunEvent (1177);
		}
		public void LS_event1178 ()
		{
			RunEvent (1178);
		}
		public void LS_event1179 ()
		{
			RunEvent (1179);
		}
		public void LS_event1180 ()
		{
			RunEvent (1180);
		}
		public void LS_event1181 ()
		{
			RunEvent (1181);
		}
		public void LS_event1182 ()
		{
			RunEvent (1182);
		}
		public void LS_event1183 ()
		{
			RunEvent (1183);
		}
		public void LS_event1184 ()
		{
			RunEvent (1184);
		}
		public void LS_event1185 ()
		{
			RunEvent (1185);
		}
		public void LS_event1186 ()
		{
			RunEvent (1186);
		}
		public void LS_event1187 ()
		{
			RunEvent (1187);
		}
		public void LS_event1188 ()
		{
			RunEvent (1188);
		}
		public void LS_event1189 ()
		{
			RunEvent (1189);
		}
		public void LS_event1190 ()
		{
			RunEvent (1190);
		}
		public void LS_event1191 ()
		{
			RunEvent (1191);
		}
		public void LS_event1192 ()
		{
			RunEvent (1192);
		}
		public void LS_event1193 ()
		{
			RunEvent (1193);
		}
		public void LS_event1194 ()
		{
			RunEvent (1194);
		}
		public void LS_event1195 ()
		{
			RunEvent (1195);
		}
		public void LS_event1196 ()
		{
			RunEvent (1196);
		}
		public void LS_event1197 ()
		{
			RunEvent (1197);
		}
		public void LS_event1198 ()
		{
			RunEvent (1198);
		}
		public void LS_event1199 ()
		{
			RunEvent (1199);
		}
		/// <summary>
		/// Each method is an instance method that touches only static state. It is reached through
		/// a component instance, but which instance plays no part in what runs.
		/// </summary>
		public void LS_event1200 ()
		{
			RunEvent (1200);
		}
		public void LS_event1201 ()
		{
			RunEvent (1201);
		}
		public void LS_event1202 ()
		{
			RunEvent (1202);
		}
		public void LS_event1203 ()
		{
			RunEvent (1203);
		}
		public void LS_event1204 ()
		{
			RunEvent (1204);
		}
		public void LS_event1205 ()
		{
			RunEvent (1205);
		}
		public void LS_event1206 ()
		{
			RunEvent (1206);
		}
		public void LS_event1207 ()
		{
			RunEvent (1207);
		}
		public void LS_event1208 ()
		{
			RunEvent (1208);
		}
		public void LS_event1209 ()
		{
			RunEvent (1209);
		}
		public void LS_event1210 ()
		{
			RunEvent (1210);
		}
		public void LS_event1211 ()
		{
			RunEvent (1211);
		}
		public void LS_event1212 ()
		{
			RunEvent (1212);
		}
		public void LS_event1213 ()
		{
			RunEvent (1213);
		}
		public void LS_event1214 ()
		{
			RunEvent (1214);
		}
		public void LS_event1215 ()
		{
			RunEvent (1215);
		}
		public void LS_event1216 ()
		{
			RunEvent (1216);
		}
		public void LS_event1217 ()
		{
			RunEvent (1217);
		}
		public void LS_event1218 ()
		{
			RunEvent (1218);
		}
		public void LS_event1219 ()
		{
			RunEvent (1219);
		}
		public void LS_event1220 ()
		{
			RunEvent (1220);
		}
		public void LS_event1221 ()
		{
			RunEvent (1221);
		}
		public void LS_event1222 ()
		{
			RunEvent (1222);
		}
		public void LS_event1223 ()
		{
			RunEvent (1223);
		}
		public void LS_event1224 ()
		{
			RunEvent (1224);
		}
		public void LS_event1225 ()
		{
			RunEvent (1225);
		}
		public void LS_event1226 ()
		{
			RunEvent (1226);
		}
		public void LS_event1227 ()
		{
			RunEvent (1227);
		}
		public void LS_event1228 ()
		{
			RunEvent (1228);
		}
		public void LS_event1229 ()
		{
			RunEvent (1229);
		}
		public void LS_event1230 ()
		{
			RunEvent (1230);
		}
		public void LS_event1231 ()
		{
			RunEvent (1231);
		}
		public void LS_event1232 ()
		{
			RunEvent (1232);
		}
		public void LS_event1233 ()
		{
			RunEvent (1233);
		}
		public void LS_event1234 ()
		{
			RunEvent (1234);
		}
		public void LS_event1235 ()
		{
			RunEvent (1235);
		}
		public void LS_event1236 ()
		{
			RunEvent (1236);
		}
		public void LS_event1237 ()
		{
			RunEvent (1237);
		}
		public void LS_event1238 ()
		{
			RunEvent (1238);
		}
		public void LS_event1239 ()
		{
			RunEvent (1239);
		}
		public void LS_event1240 ()
		{
			RunEvent (1240);
		}
		public void LS_event1241 ()
		{
			RunEvent (1241);
		}
		public void LS_event1242 ()
		{
			RunEvent (1242);
		}
		public void LS_event1243 ()
		{
			RunEvent (1243);
		}
		public void LS_event1244 ()
		{
			RunEvent (1244);
		}
		public void LS_event1245 ()
		{
			RunEvent (1245);
		}
		public void LS_event1246 ()
		{
			RunEvent (1246);
		}
		public void LS_event1247 ()
		{
			RunEvent (1247);
		}
		public void LS_event1248 ()
		{
			RunEvent (1248);
		}
		public void LS_event1249 ()
		{
			RunEvent (1249);
		}
		/// <summary>
		/// Repeated clicks here, with wait at 0 and no flags set, run the callback once per click
		/// with no spacing in time. Only a callback that raises wait adds a delay. For example,
		/// setting wait to 0.2 on each run allows at most about five runs per second.
		/// </summary>
		public void LS_event1250 ()
		{
			RunEvent (1250);
		}
		public void LS_event1251 ()
		{
			RunEvent (1251);
		}
		public void LS_event1252 ()
		{
			RunEvent (1252);
		}
		public void LS_event1253 ()
		{
			RunEvent (1253);
		}
		public void LS_event1254 ()
		{
			RunEvent (1254);
		}
		public void LS_event1255 ()
		{
			RunEvent (1255);
		}
		public void LS_event1256 ()
		{
			RunEvent (1256);
		}
		public void LS_event1257 ()
		{
			RunEvent (1257);
		}
		public void LS_event1258 ()
		{
			RunEvent (1258);
		}
		public void LS_event1259 ()
		{
			RunEvent (1259);
		}
		public void LS_event1260 ()
		{
			RunEvent (1260);
		}
		public void LS_event1261 ()
		{
			RunEvent (1261);
		}
		public void LS_event1262 ()
		{
			RunEvent (1262);
		}
		public void LS_event1263 ()
		{
			RunEvent (1263);
		}
		public void LS_event1264 ()
		{
			RunEvent (1264);
		}
		public void LS_event1265 ()
		{
			RunEvent (1265);
		}
		public void LS_event1266 ()
		{
			RunEvent (1266);
		}
		public void LS_event1267 ()
		{
			RunEvent (1267);
		}
		public void LS_event1268 ()
		{
			RunEvent (1268);
		}
		public void LS_event1269 ()
		{
			RunEvent (1269);
		}
		public void LS_event1270 ()
		{
			RunEvent (1270);
		}
		public void LS_event1271 ()
		{
			RunEvent (1271);
		}
		public void LS_event1272 ()
		{
			RunEvent (1272);
		}
		public void LS_event1273 ()
		{
			RunEvent (1273);
		}
		public void LS_event1274 ()
		{
			RunEvent (1274);
		}
		public void LS_event1275 ()
		{
			RunEvent (1275);
		}
		public void LS_event1276 ()
		{
			RunEvent (1276);
		}
		public void LS_event1277 ()
		{
			RunEvent (1277);
		}
		public void LS_event1278 ()
		{
			RunEvent (1278);
		}
		public void LS_event1279 ()
		{
			RunEvent (1279);
		}
		public void LS_event1280 ()
		{
			RunEvent (1280);
		}
		public void LS_event1281 ()
		{
			RunEvent (1281);
		}
		public void LS_event1282 ()
		{
			RunEvent (1282);
		}
		public void LS_event1283 ()
		{
			RunEvent (1283);
		}
		public void LS_event1284 ()
		{
			RunEvent (1284);
		}
		public void LS_event1285 ()
		{
			RunEvent (1285);
		}
		public void LS_event1286 ()
		{
			RunEvent (1286);
		}
		public void LS_event1287 ()
		{
			RunEvent (1287);
		}
		public void LS_event1288 ()
		{
			RunEvent (1288);
		}
		public void LS_event1289 ()
		{
			RunEvent (1289);
		}
		public void LS_event1290 ()
		{
			RunEvent (1290);
		}
		public void LS_event1291 ()
		{
			RunEvent (1291);
		}
		public void LS_event1292 ()
		{
			RunEvent (1292);
		}
		public void LS_event1293 ()
		{
			RunEvent (1293);
		}
		public void LS_event1294 ()
		{
			RunEvent (1294);
		}
		public void LS_event1295 ()
		{
			RunEvent (1295);
		}
		public void LS_event1296 ()
		{
			RunEvent (1296);
		}
		public void LS_event1297 ()
		{
			RunEvent (1297);
		}
		public void LS_event1298 ()
		{
			RunEvent (1298);
		}
		public void LS_event1299 ()
		{
			RunEvent (1299);
		}
		/// <summary>
		/// Entries are not removed after they run, so the callback under key 1300 fires again on
		/// every accepted click until something takes it out of the table.
		/// </summary>
		public void LS_event1300 ()
		{
			RunEvent (1300);
		}
		public void LS_event1301 ()
		{
			RunEvent (1301);
		}
		public void LS_event1302 ()
		{
			RunEvent (1302);
		}
		public void LS_event1303 ()
		{
			RunEvent (1303);
		}
		public void LS_event1304 ()
		{
			RunEvent (1304);
		}
		public void LS_event1305 ()
		{
			RunEvent (1305);
		}
		public void LS_event1306 ()
		{
			RunEvent (1306);
		}
		public void LS_event1307 ()
		{
			RunEvent (1307);
		}
		public void LS_event1308 ()
		{
			RunEvent (1308);
		}
		public void LS_event1309 ()
		{
			RunEvent (1309);
		}
		public void LS_event1310 ()
		{
			RunEvent (1310);
		}
		public void LS_event1311 ()
		{
			RunEvent (1311);
		}
		public void LS_event1312 ()
		{
			RunEvent (1312);
		}
		public void LS_event1313 ()
		{
			RunEvent (1313);
		}
		public void LS_event1314 ()
		{
			RunEvent (1314);
		}
		public void LS_event1315 ()
		{
			RunEvent (1315);
		}
		public void LS_event1316 ()
		{
			RunEvent (1316);
		}
		public void LS_event1317 ()
		{
			RunEvent (1317);
		}
		public void LS_event1318 ()
		{
			RunEvent (1318);
		}
		public void LS_event1319 ()
		{
			RunEvent (1319);
		}
		public void LS_event1320 ()
		{
			RunEvent (1320);
		}
		public void LS_event1321 ()
		{
			RunEvent (1321);
		}
		public void LS_event1322 ()
		{
			RunEvent (1322);
		}
		public void LS_event1323 ()
		{
			RunEvent (1323);
		}
		public void LS_event1324 ()
		{
			RunEvent (1324);
		}
		public void LS_event1325 ()
		{
			RunEvent (1325);
		}
		public void LS_event1326 ()
		{
			RunEvent (1326);
		}
		public void LS_event1327 ()
		{
			RunEvent (1327);
		}
		public void LS_event1328 ()
		{
			RunEvent (1328);
		}
		public void LS_event1329 ()
		{
			RunEvent (1329);
		}
		public void LS_event1330 ()
		{
			RunEvent (1330);
		}
		public void LS_event1331 ()
		{
			RunEvent (1331);
		}
		public void LS_event1332 ()
		{
			RunEvent (1332);
		}
		public void LS_event1333 ()
		{
			RunEvent (1333);
		}
		public void LS_event1334 ()
		{
			RunEvent (1334);
		}
		public void LS_event1335 ()
		{
			RunEvent (1335);
		}
		public void LS_event1336 ()
		{
			RunEvent (1336);
		}
		public void LS_event1337 ()
		{
			RunEvent (1337);
		}
		public void LS_event1338 ()
		{
			RunEvent (1338);
		}
		public void LS_event1339 ()
		{
			RunEvent (1339);
		}
		public void LS_event1340 ()
		{
			RunEvent (1340);
		}
		public void LS_event1341 ()
		{
			RunEvent (1341);
		}
		public void LS_event1342 ()
		{
			RunEvent (1342);
		}
		public void LS_event1343 ()
		{
			RunEvent (1343);
		}
		public void LS_event1344 ()
		{
			RunEvent (1344);
		}
		public void LS_event1345 ()
		{
			RunEvent (1345);
		}
		public void LS_event1346 ()
		{
			RunEvent (1346);
		}
		public void LS_event1347 ()
		{
			RunEvent (1347);
		}
		public void LS_event1348 ()
		{
			RunEvent (1348);
		}
		public void LS_event1349 ()
		{
			RunEvent (1349);
		}
		public void LS_event1350 ()
		{
			RunEvent (1350);
		}
		public void LS_event1351 ()
		{
			RunEvent (1351);
		}
		public void LS_event1352 ()
		{
			RunEvent (1352);
		}
		public void LS_event1353 ()
		{
			RunEvent (1353);
		}
		public void LS_event1354 ()
		{
			RunEvent (1354);
		}
		public void LS_event1355 ()
		{
			RunEvent (1355);
		}
		public void LS_event1356 ()
		{
			RunEvent (1356);
		}
		public void LS_event1357 ()
		{
			RunEvent (1357);
		}
		public void LS_event1358 ()
		{
			RunEvent (1358);
		}
		public void LS_event1359 ()
		{
			RunEvent (1359);
		}
		public void LS_event1360 ()
		{
			RunEvent (1360);
		}
		public void LS_event1361 ()
		{
			RunEvent (1361);
		}
		public void LS_event1362 ()
		{
			RunEvent (1362);
		}
		public void LS_event1363 ()
		{
			RunEvent (1363);
		}
		public void LS_event1364 ()
		{
			RunEvent (1364);
		}
		public void LS_event1365 ()
		{
			RunEvent (1365);
		}
		public void LS_event1366 ()
		{
			RunEvent (1366);
		}
		public void LS_event1367 ()
		{
			RunEvent (1367);
		}
		public void LS_event1368 ()
		{
			RunEvent (1368);
		}
		public void LS_event1369 ()
		{
			RunEvent (1369);
		}
		public void LS_event1370 ()
		{
			RunEvent (1370);
		}
		public void LS_event1371 ()
		{
			RunEvent (1371);
		}
		public void LS_event1372 ()
		{
			RunEvent (1372);
		}
		public void LS_event1373 ()
		{
			RunEvent (1373);
		}
		public void LS_event1374 ()
		{
			RunEvent (1374);
		}
		public void LS_event1375 ()
		{
			RunEvent (1375);
		}
		public void LS_event1376 ()
		{
			RunEvent (1376);
		}
		public void LS_event1377 ()
		{
			RunEvent (1377);
		}
		public void LS_event1378 ()
		{
			RunEvent (1378);
		}
		public void LS_event1379 ()
		{
			RunEvent (1379);
		}
		public void LS_event1380 ()
		{
			RunEvent (1380);
		}
		public void LS_event1381 ()
		{
			RunEvent (1381);
		}
		public void LS_event1382 ()
		{
			RunEvent (1382);
		}
		public void LS_event1383 ()
		{
			RunEvent (1383);
		}
		public void LS_event1384 ()
		{
			RunEvent (1384);
		}
		public void LS_event1385 ()
		{
			RunEvent (1385);
		}
		public void LS_event1386 ()
		{
			RunEvent (1386);
		}
		public void LS_event1387 ()
		{
			RunEvent (1387);
		}
		public void LS_event1388 ()
		{
			RunEvent (1388);
		}
		public void LS_event1389 ()
		{
			RunEvent (1389);
		}
		public void LS_event1390 ()
		{
			RunEvent (1390);
		}
		public void LS_event1391 ()
		{
			RunEvent (1391);
		}
		public void LS_event1392 ()
		{
			RunEvent (1392);
		}
		public void LS_event1393 ()
		{
			RunEvent (1393);
		}
		public void LS_event1394 ()
		{
			RunEvent (1394);
		}
		public void LS_event1395 ()
		{
			RunEvent (1395);
		}
		public void LS_event1396 ()
		{
			RunEvent (1396);
		}
		public void LS_event1397 ()
		{
			RunEvent (1397);
		}
		public void LS_event1398 ()
		{
			RunEvent (1398);
		}
		public void LS_event1399 ()
		{
			RunEvent (1399);
		}
		/// <summary>
		/// The lookup costs the same for key 1400 as for key 0. Dictionary hashes the int key, so a
		/// method's position in this list has no effect on how fast its callback is found.
		/// </summary>
		public void LS_event1400 ()
		{
			RunEvent (1400);
		}
		public void LS_event1401 ()
		{
			RunEvent (1401);
		}
		public void LS_event1402 ()
		{
			RunEvent (1402);
		}
		public void LS_event1403 ()
		{
			RunEvent (1403);
		}
		public void LS_event1404 ()
		{
			RunEvent (1404);
		}
		public void LS_event1405 ()
		{
			RunEvent (1405);
		}
		public void LS_event1406 ()
		{
			RunEvent (1406);
		}
		public void LS_event1407 ()
		{
			RunEvent (1407);
		}
		public void LS_event1408 ()
		{
			RunEvent (1408);
		}
		public void LS_event1409 ()
		{
			RunEvent (1409);
		}
		public void LS_event1410 ()
		{
			RunEvent (1410);
		}
		public void LS_event1411 ()
		{
			RunEvent (1411);
		}
		public void LS_event1412 ()
		{
			RunEvent (1412);
		}
		public void LS_event1413 ()
		{
			RunEvent (1413);
		}
		public void LS_event1414 ()
		{
			RunEvent (1414);
		}
		public void LS_event1415 ()
		{
			RunEvent (1415);
		}
		public void LS_event1416 ()
		{
			RunEvent (1416);
		}
		public void LS_event1417 ()
		{
			RunEvent (1417);
		}
		public void LS_event1418 ()
		{
			RunEvent (1418);
		}
		public void LS_event1419 ()
		{
			RunEvent (1419);
		}
		public void LS_event1420 ()
		{
			RunEvent (1420);
		}
		public void LS_event1421 ()
		{
			RunEvent (1421);
		}
		public void LS_event1422 ()
		{
			RunEvent (1422);
		}
		public void LS_event1423 ()
		{
			RunEvent (1423);
		}
		public void LS_event1424 ()
		{
			RunEvent (1424);
		}
		public void LS_event1425 ()
		{
			RunEvent (1425);
		}
		public void LS_event1426 ()
		{
			RunEvent (1426);
		}
		public void LS_event1427 ()
		{
			RunEvent (1427);
		}
		public void LS_event1428 ()
		{
			RunEvent (1428);
		}
		public void LS_event1429 ()
		{
			RunEvent (1429);
		}
		public void LS_event1430 ()
		{
			RunEvent (1430);
		}
		public void LS_event1431 ()
		{
			RunEvent (1431);
		}
		public void LS_event1432 ()
		{
			RunEvent (1432);
		}
		public void LS_event1433 ()
		{
			RunEvent (1433);
		}
		public void LS_event1434 ()
		{
			RunEvent (1434);
		}
		public void LS_event1435 ()
		{
			RunEvent (1435);
		}
		public void LS_event1436 ()
		{
			RunEvent (1436);
		}
		public void LS_event1437 ()
		{
			RunEvent (1437);
		}
		public void LS_event1438 ()
		{
			RunEvent (1438);
		}
		public void LS_event1439 ()
		{
			RunEvent (1439);
		}
		public void LS_event1440 ()
		{
			RunEvent (1440);
		}
		public void LS_event1441 ()
		{
			RunEvent (1441);
		}
		public void LS_event1442 ()
		{
			RunEvent (1442);
		}
		public void LS_event1443 ()
		{
			RunEvent (1443);
		}
		public void LS_event1444 ()
		{
			RunEvent (1444);
		}
		public void LS_event1445 ()
		{
			RunEvent (1445);
		}
		public void LS_event1446 ()
		{
			RunEvent (1446);
		}
		public void LS_event1447 ()
		{
			RunEvent (1447);
		}
		public void LS_event1448 ()
		{
			RunEvent (1448);
		}
		public void LS_event1449 ()
		{
			RunEvent (1449);
		}
		/// <summary>
		/// The number is fixed in code rather than passed in, so a listener selects a key only by
		/// choosing the method whose name carries it, such as this one for 1450.
		/// </summary>
		public void LS_event1450 ()
		{
			RunEvent (1450);
		}
		public void LS_event1451 ()
		{
			RunEvent (1451);
		}
		public void LS_event1452 ()
		{
			RunEvent (1452);
		}
		public void LS_event1453 ()
		{
			RunEvent (1453);
		}
		public void LS_event1454 ()
		{
			RunEvent (1454);
		}
		public void LS_event1455 ()
		{
			RunEvent (1455);
		}
		public void LS_event1456 ()
		{
			RunEvent (1456);
		}
		public void LS_event1457 ()
		{
			RunEvent (1457);
		}
		public void LS_event1458 ()
		{
			RunEvent (1458);
		}
		public void LS_event1459 ()
		{
			RunEvent (1459);
		}
		public void LS_event1460 ()
		{
			RunEvent (1460);
		}
		public void LS_event1461 ()
		{
			RunEvent (1461);
		}
		public void LS_event1462 ()
		{
			RunEvent (1462);
		}
		public void LS_event1463 ()
		{
			RunEvent (1463);
		}
		public void LS_event1464 ()
		{
			RunEvent (1464);
		}
		public void LS_event1465 ()
		{
			RunEvent (1465);
		}
		public void LS_event1466 ()
		{
			RunEvent (1466);
		}
		public void LS_event1467 ()
		{
			RunEvent (1467);
		}
		public void LS_event1468 ()
		{
			RunEvent (1468);
		}
		public void LS_event1469 ()
		{
			RunEvent (1469);
		}
		public void LS_event1470 ()
		{
			RunEvent (1470);
		}
		public void LS_event1471 ()
		{
			RunEvent (1471);
		}
		public void LS_event1472 ()
		{
			RunEvent (1472);
		}
		public void LS_event1473 ()
		{
			RunEvent (1473);
		}
		public void LS_event1474 ()
		{
			RunEvent (1474);
		}
		public void LS_event1475 ()
		{
			RunEvent (1475);
		}
		public void LS_event1476 ()
		{
			RunEvent (1476);
		}
		public void LS_event1477 ()
		{
			RunEvent (1477);
		}
		public void LS_event1478 ()
		{
			RunEvent (1478);
		}
		public void LS_event1479 ()
		{
			RunEvent (1479);
		}
		public void LS_event1480 ()
		{
			RunEvent (1480);
		}
		public void LS_event1481 ()
		{
			RunEvent (1481);
		}
		public void LS_event1482 ()
		{
			RunEvent (1482);
		}
		public void LS_event1483 ()
		{
			RunEvent (1483);
		}
		public void LS_event1484 ()
		{
			RunEvent (1484);
		}
		public void LS_event1485 ()
		{
			RunEvent (1485);
		}
		public void LS_event1486 ()
		{
			RunEvent (1486);
		}
		public void LS_event1487 ()
		{
			RunEvent (1487);
		}
		public void LS_event1488 ()
		{
			RunEvent (1488);
		}
		public void LS_event1489 ()
		{
			RunEvent (1489);
		}
		public void LS_event1490 ()
		{
			RunEvent (1490);
		}
		public void LS_event1491 ()
		{
			RunEvent (1491);
		}
		public void LS_event1492 ()
		{
			RunEvent (1492);
		}
		public void LS_event1493 ()
		{
			RunEvent (1493);
		}
		public void LS_event1494 ()
		{
			RunEvent (1494);
		}
		public void LS_event1495 ()
		{
			RunEvent (1495);
		}
		public void LS_event1496 ()
		{
			RunEvent (1496);
		}
		public void LS_event1497 ()
		{
			RunEvent (1497);
		}
		public void LS_event1498 ()
		{
			RunEvent (1498);
		}
		/// <summary>
		/// The highest key reached by this class, one less than maxEventCount. A key of 1500 or
		/// more needs a new method of the same form.
		/// </summary>
		public void LS_event1499 ()
		{
			RunEvent (1499);
		}

	}


}
