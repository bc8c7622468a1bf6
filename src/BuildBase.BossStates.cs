/*
 * Runs the boss logic for BuildBase: the fourth boss's summoning after it moves, its attack and
 * summoned-ship explosion damage, the second boss's reaction to a nearby volcano, phase changes
 * driven by hit points, and the animation state machine shared by all bosses. setBossState is the
 * hub. It stores bossstate, gets a clip and an optional follow-up clip from getspineaniname (which
 * uses getboss4spinename for the fourth boss), gets a wait from getspineanitime and loop flags
 * from getspineloop, then plays the clips and runs its callback after that wait. Multi-step
 * sequences chain setBossState calls through nested callbacks, so each step starts only when the
 * previous step's timed callback fires. The lookups read the fields bossstate, bossgphase and
 * imgdir, so those fields must hold the intended values before the lookups run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using Spine;
public partial class BuildBase : BaseObject {
	/// <summary>
	/// Does its work only while boss4ismove is set: random move, then tornadoes and ship summons,
	/// then an optional camera pan and the callback. When the flag is clear, the callback runs at
	/// once.
	/// </summary>
	public void boss4Callback(PageCallBack callback,bool ismovecamera = true){
		if (boss4ismove)
		{
			
				// Skill mode stays on until the last completion step, and every completion branch
				// below turns it off again.
				mainMap.setSkillOpera (true);
				Boss4RandomMove (delegate() {
					// Takes the cells within radius 2 of the boss and removes the boss's own cell
					// and the main ship's cell, so no summon spawns on either of them.
					List<MapCell> nearcells = mainMap.FindMapCells(mapcell,2,true);

					List<MapCell> freecells = new List<MapCell>();
					nearcells.Remove(mapcell);

					nearcells.Remove(mainMap.getMainShip().mapcell);
					//生成漩涡
					int count = 2;
					// Caps the ship summons by phase: phase 1 allows 4, phase 3 allows 8, and
					// every other phase allows 2.
					if (bossgphase == 1){
						count = 4;
					}else if (bossgphase == 3){
						count = 8;
					}
					// Always places two tornadoes on random cells; count only limits the ship
					// summons below.
					for (int i = 0; i < 2; i++)
					{
						mainMap.AddBuildFromTypeRandomCell(BuildType.BuildTornado,null);
					}

					for (int i = 0; i < nearcells.Count; i++)
					{
						MapCell cell = nearcells[i];
						// Wreckage is removed from a passable cell before that cell is counted as
						// free.
						if (cell!= null && cell.isCanPass(true)){
							if (cell.getwreckageBase() != null){
								cell.getwreckageBase().RemoveSelf();
							}
							freecells.Add(cell);
						}
					}
					int listcount = freecells.Count;
					int donecount = 0;
					if (listcount > 0){
						for (int i = 0; i < listcount; i++)
						{
							// Cells past the cap add to donecount at once, so the completion check
							// still reaches listcount. Example: 6 free cells and a cap of 4 give 2
							// immediate increments, then 4 delayed spawns bring donecount to 6.
							if (i >= count)
							{
								donecount++;
								continue;
							}
							// cell is declared inside the loop, so each closure keeps its own cell
							// instead of sharing the last one.
							MapCell cell = freecells[i];
							// Spawns are staggered by 0.2 s per index; donecount is shared by
							// reference across these closures.
							StartCoroutine(DelayTimeRun(()=>{
								BuildBase ship = mainMap.AddBuildFromType(0, cell, BuildType.BuildBoss4Ship);
								ship.startAlphaAni(true, 0.5f);
								ship.startAniGuiHuo(()=>{
									ship.setzhaohuo(true,5,ship.PirateShipdata.maxhp);
								});
								donecount++;
								// Only the closure that brings donecount up to listcount runs
								// completion. Example: 3 free cells with a cap of 4 give spawns at
								// 0, 0.2 and 0.4 s, and completion runs in the third spawn.
								if (donecount >= listcount){
									if (ismovecamera){
										// Waits 1 s after the last spawn, then pans back to the
										// main ship over 0.2 s before releasing skill mode.
										StartCoroutine(DelayTimeRun(()=>{
											mainMap.refreMapLocalAni(mainMap.getMainShip().mapcell,()=>{
												if (callback != null){
													callback();
												}
												mainMap.setSkillOpera(false);
											},0.2f);
										},1f));
									}else{
										if (callback != null){
											callback();
										}
										mainMap.setSkillOpera(false);
									}
								}
							},0.2f*i));
						}
					}else{
						// With no free cells nothing is summoned, and completion runs straight
						// after the tornadoes.
						if (ismovecamera){
							mainMap.refreMapLocalAni(mainMap.getMainShip().mapcell,()=>{
								if (callback != null){
									callback();
								}
								mainMap.setSkillOpera(false);
							},0.2f);
						}else{
							if (callback != null){
								callback();
							}
							mainMap.setSkillOpera(false);
						}
					}
				}, ismovecamera);

				// The flag is cleared synchronously, before the random move's callback fires, so a
				// repeat call during the move only runs its callback.
				boss4ismove = false;
		}else{
			if (callback != null){
				callback();
			}
		}
	}

	/// <summary>
	/// Damage comes from getGunpowder. Types 0 and 2 halve it with truncation (15 gives 7), and
	/// type 1 or any other value uses the full amount. One cell can hit both a pirate and the main
	/// ship.
	/// </summary>
	void boss4Attack(int type,MapCell cell){
		int att = getGunpowder();
		if (type == 0){
			att = (int)(getGunpowder() * 0.5f);
		}else if (type == 1){
			att = getGunpowder();
		}else if (type == 2){
			att = (int)(getGunpowder() * 0.5f);
		}

		if (cell != null){
			if (cell.getPirateBase() != null){
			

				cell.getPirateBase().BeAttack(att,0,delegate() {
				}, true,false,false,false);
			}
			if (cell == mainMap.getMainShip().mapcell){
				
				mainMap.getMainShip().BeAttack(att,delegate() {
				},true,true);
			}
		}
	}

	/// <summary>
	/// Only a BuildBoss4Ship explodes; any other type just runs the callback. The damage runs
	/// inside bombAni's callback, and the caller's callback fires 0.5 s after the damage is
	/// applied.
	/// </summary>
	void boss4ShipBoom(int att,PageCallBack callback,bool iszhaohuodie){
		
		if (type == BuildType.BuildBoss4Ship){
			bombAni(()=>{
				// Every pirate on the cells FindMapCells returns around this ship takes att.
				List<MapCell> list = mainMap.FindMapCells(mapcell);
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i] != null){
						BuildBase pirateBase = list[i].getPirateBase();
						if (pirateBase != null){
							pirateBase.BeAttack(att,0,delegate() {
							}, true,false,false,false);
						}
						// When iszhaohuodie is set, only pirates are hit. An adjacent BuildBoss4
						// is not set dizzy and the main ship takes no damage.
						if (!iszhaohuodie){
							BuildBase buildBase = list[i].getBuildBase();
							if (buildBase != null && buildBase.gettype() == BuildType.BuildBoss4){
								buildBase.setDizziness(true);
							}
							if (list[i] == mainMap.getMainShip().mapcell){
								mainMap.getMainShip().BeAttack(att,delegate() {
								},true,true);
							}
						}
					}
				}
				StartCoroutine(DelayTimeRun(()=>{
					if (callback != null){
						callback();
					}
				},0.5f));
			},iszhaohuodie);
		}else{
			if (callback != null){
				callback();
			}
		}
	}

	/// <summary>
	/// With iszhaohuodie set, no effect plays and the callback runs synchronously. Otherwise the
	/// effect clip plays once and the callback fires after 0.333 s, whether or not the clip has
	/// finished.
	/// </summary>
	public void bombAni(PageCallBack callback,bool iszhaohuodie = false){
		if (iszhaohuodie){
			if (callback != null){
				callback();
			}
		}else{
			spineanieff.gameObject.SetActive(true);
			SpineManage.setAni(spineanieff, "Eff50_lifeboat2", false, 10);
			StartCoroutine(DelayTimeRun(()=>{
				if (callback != null){
					callback();
				}
			},0.333f));
		}
	}

	/// <summary>
	/// Searches for the first working, non-sleeping volcano whose FindMapCells or
	/// FindMapCellsVolcano2 set contains the boss's cell. With no such volcano, the boss just
	/// returns to state 0 facing imgdir.
	/// </summary>
	public void Boss2AttackVolcano(PageCallBack callback,bool isatt = false){
		BuildBase buildvolcano = null;
		for (int i = 0; i < mainMap.builds.Count; i++)
		{
			if (mainMap.builds[i].gettype() == BuildType.BuildVolcano && mainMap.builds[i].isWork && !mainMap.builds[i].isSleepVolcano){
				List<MapCell> list = mainMap.FindMapCells(mainMap.builds[i].mapcell);
				List<MapCell> ring2 = mainMap.FindMapCellsVolcano2(mainMap.builds[i].mapcell);
				if (list.Contains(mapcell) || ring2.Contains(mapcell)){
					buildvolcano = mainMap.builds[i];
					break;
				}
			}
		}
		if (buildvolcano != null){
			// The camera moves to the volcano over 0.5 s, and the facing and damage steps run only
			// after it arrives.
			mainMap.refreMapLocalAni(buildvolcano.mapcell,()=>{
				List<MapCell> list = mainMap.FindMapCells(mapcell);
				// When the volcano is one of the boss's neighbouring cells, its position in that
				// list is used directly as the direction code.
				int index = -1;
				if (list.Contains(buildvolcano.mapcell)){
					for (int i = 0; i < list.Count; i++)
					{
						if (list[i] == buildvolcano.mapcell){
							index = i;
							break;
						}
					}
				}
				int movdir = 0;
				// Otherwise the facing comes from coordinate differences. Later checks overwrite
				// earlier ones, so y wins over x: dx = +2 and dy = -1 set movdir to 1 and then to
				// 3.
				if (index == -1){
					if(buildvolcano.mapcell.x - mapcell.x >= 1){
						movdir = 1;
					}
					if(buildvolcano.mapcell.x - mapcell.x <= -1){
						movdir = 0;
					}
					if(buildvolcano.mapcell.y - mapcell.y <= -1){
						movdir = 3;
					}
					if(buildvolcano.mapcell.y - mapcell.y >= 1){
						movdir = 2;
					}
				}else{
					movdir = index;
				}
				// The wait before Boss2VolcanoLogic is 2.5 s, or 3.5 s when the boss first takes
				// volcano damage.
				float time = 2.5f;
				if (isatt){
					// The hit uses the volcano's Attack. State 3 and putting the volcano to sleep
					// both wait for BeAttack's callback, and the volcano stays awake if the hit
					// killed the boss.
					BeAttack(buildvolcano.buildItemBean.Attack,0,delegate() {
						setBossState(3,movdir,()=>{
							if (!isDie()){
								mainMap.setVolcanoSleep(buildvolcano,()=>{});
							}
						});
					}, false,true,false,false);
					time = 3.5f;
				}else{
					setBossState(3,movdir,()=>{
						mainMap.setVolcanoSleep(buildvolcano,()=>{});
					});
					time = 2.5f;
				}
				// Started on GameMain.instance, so the timer is not tied to this object's
				// coroutines. The timer counts from the camera's arrival, not from the end of the
				// state-3 clip.
				GameMain.instance.StartCoroutine(DelayTimeRun(()=>{
					if (!isDie()){
						mainMap.Boss2VolcanoLogic(buildvolcano,()=>{
							setBossState(0,movdir,callback);
						});
					}else{
						if (callback != null){
							callback();
						}
					}
				},time));
			},0.5f);
		}else{
			setBossState(0,imgdir,callback);
		}
	}

	/// <summary>
	/// Uses the same volcano search as Boss2AttackVolcano and returns only whether a match exists;
	/// keep the two conditions identical.
	/// </summary>
	bool IsBoss2AttackVolcano(){
		BuildBase buildvolcano = null;
		for (int i = 0; i < mainMap.builds.Count; i++)
		{
			if (mainMap.builds[i].gettype() == BuildType.BuildVolcano && mainMap.builds[i].isWork &&!mainMap.builds[i].isSleepVolcano){
				List<MapCell> list = mainMap.FindMapCells(mainMap.builds[i].mapcell);
				List<MapCell> ring2 = mainMap.FindMapCellsVolcano2(mainMap.builds[i].mapcell);
				if (list.Contains(mapcell) || ring2.Contains(mapcell)){
					buildvolcano = mainMap.builds[i];
					break;
				}
			}
		}
		return buildvolcano != null;
	}

	/// <summary>
	/// A dead BuildBoss2 skips the animation entirely: bossstate is not changed and the callback
	/// runs at once.
	/// </summary>
	public void setBossState(int bossSate,int dir,PageCallBack callback){
		if (gettype() == BuildType.BuildBoss2){
			if (isDie()){
				if (callback != null){
					callback();
				}
				return;
			}
		}
		string spinename = "";
		// bossstate must be stored before the lookups, because getspineaniname, getspineanitime
		// and getspineloop all read the field rather than the parameter.
		bossstate = bossSate;

		//先执行动作

		bool[] loops = new bool[2];
		string tostate = string.Empty;
		string startstate =  getspineaniname(dir,out tostate);


		spinename = startstate;

		float tt = 0f;
		// tt is used twice: as the delay before the follow-up clip and as the delay before the
		// callback. An unlisted state gives 0, so the callback runs on the next coroutine step.
		tt = getspineanitime(spinename);
		loops = getspineloop();
		if (gettype() == BuildType.BuildBoss2)
		{
			// BuildBoss2 turns to face the direction at once for states 0, 3 and 6; BuildBoss4
			// does so only for state 0.
			if (bossSate == 0 || bossstate == 3 || bossstate == 6){
				setimgdir(dir,false);
			}
		}
		else if (gettype() == BuildType.BuildBoss4)
		{
			if(bossSate == 0){
				setimgdir(dir,false);
			}
		}

		setSpineAni(bossspineani,spinename,loops[0],0);
		if (tostate != string.Empty)
		{
			// The follow-up clip is queued after tt with its own loop flag, loops[1].
			SpineManage.addAni(bossspineani.animation,tostate,loops[1],tt,0);
		}

		// For BuildBoss1, states 7 and 9 pick their clip first and are then stored as 3, so every
		// later lookup treats the boss as being in state 3.
		if (gettype() == BuildType.BuildBoss1){
			if (bossstate == 7 || bossstate == 9){
				bossstate = 3;
			}
		}

		// After tt the final facing is set. BuildBoss1 sets it with true only for state 1,
		// BuildBoss4 only when the stored state is 0, and other types always set it with false;
		// BuildBoss1 in any other state is left unchanged.
		GameMain.instance.StartCoroutine(DelayTimeRun(()=>{
			if (type == BuildType.BuildBoss1){
				if (bossSate == 1){
					setimgdir(dir,true);
				}
			}else if (type == BuildType.BuildBoss4){
				if (bossstate == 0){
					setimgdir(dir,true);
				}
			}else{
				setimgdir(dir,false);
			}
			if (callback != null){
				callback();
			}
		},tt));
	}

	/// <summary>
	/// Maps the boss type, dir and stored bossstate to a clip name, sometimes also using bossgphase
	/// or the clip now playing, and returns any follow-up clip through tostate. A combination with
	/// no match returns empty strings.
	/// </summary>
	string getspineaniname(int dir,out string tostate){
		string curstatename = bossspineani.animation.AnimationName;
		string spineName = string.Empty;
		string strTostate = string.Empty;
		if (gettype() == BuildType.BuildBoss1){
			if (dir == 0){
				if (bossstate == 0){
					spineName = "03Shark3_Standby2";
				}else if (bossstate == 1){
					spineName = "05Shark5_Switch4";
				}else if (bossstate == 2){
					spineName = "04Shark4_faint2";
				}else if (bossstate == 3 || bossstate == 9){
					// The clip now playing is read before any new clip starts. In state 3, leaving
					// either sprint clip picks a transition clip; any other current clip picks a
					// standby clip.
					if (curstatename == "02Shark2_sprint2" || curstatename == "02Shark2_sprint1"){
						spineName = "05Shark5_Switch3";
					}else{
						spineName = "03Shark3_Standby4";
					}
				}else if (bossstate == 5){
					spineName = "01Shark1_atk4";
				}else if (bossstate == 6){
					spineName = "01Shark1_atk5";
					strTostate = "03Shark3_Standby2";
				}else if (bossstate == 7){
					spineName = "01Shark1_atk5";
					strTostate = "03Shark3_Standby4";
				}else if (bossstate == 8){
					spineName = "05Shark5_Switch4";
				}
				else if (bossstate == 9){
					spineName = "10Shark10_Form2";
				}
				// For BuildBoss1, dirs 0 and 1 keep x scale at 1 and dirs 2 and 3 mirror it to -1.
				// Dirs 0 and 3 share clip names, and so do dirs 1 and 2.
				bossspineani.transform.localScale = new Vector3(1,bossspineani.transform.localScale.y);
			}else if (dir == 1){
				if (bossstate == 0){
					spineName = "03Shark3_Standby1";
				}else if (bossstate == 1){
					spineName = "05Shark5_Switch2";
				}else if (bossstate == 2){
					spineName = "04Shark4_faint1";
				}else if (bossstate == 3 || bossstate == 9){
					if (curstatename == "02Shark2_sprint2" || curstatename == "02Shark2_sprint1"){
						spineName = "05Shark5_Switch1";
					}else{
						spineName = "03Shark3_Standby3";
					}
				}else if (bossstate == 5){
					spineName = "01Shark1_atk2";
				}else if (bossstate == 6){
					spineName = "01Shark1_atk3";
					strTostate = "03Shark3_Standby1";
				}else if (bossstate == 7){
					spineName = "01Shark1_atk3";
					strTostate = "03Shark3_Standby3";
				}else if (bossstate == 8){
					spineName = "05Shark5_Switch2";
				}
				else if (bossstate == 9){
					spineName = "10Shark10_Form1";
				}
				bossspineani.transform.localScale = new Vector3(1,bossspineani.transform.localScale.y);
			}else if(dir == 2){
				if (bossstate == 0){
					spineName = "03Shark3_Standby1";
				}else if (bossstate == 1){
					spineName = "05Shark5_Switch2";
				}else if (bossstate == 2){
					spineName = "04Shark4_faint1";
				}else if (bossstate == 3 || bossstate == 9){
					if (curstatename == "02Shark2_sprint2" || curstatename == "02Shark2_sprint1"){
						spineName = "05Shark5_Switch1";
					}else{
						spineName = "03Shark3_Standby3";
					}
				}else if (bossstate == 5){
					spineName = "01Shark1_atk2";
				}else if (bossstate == 6){
					spineName = "01Shark1_atk3";
					strTostate = "03Shark3_Standby1";
				}else if (bossstate == 7){
					spineName = "01Shark1_atk3";
					strTostate = "03Shark3_Standby3";
				}else if (bossstate == 8){
					spineName = "05Shark5_Switch2";
				}else if (bossstate == 9){
					spineName = "10Shark10_Form1";
				}
				bossspineani.transform.localScale = new Vector3(-1,bossspineani.transform.localScale.y);
			}else if(dir == 3){
				if (bossstate == 0){
					spineName = "03Shark3_Standby2";
				}else if (bossstate == 1){
					spineName = "05Shark5_Switch4";
				}else if (bossstate == 2){
					spineName = "04Shark4_faint2";
				}else if (bossstate == 3 || bossstate == 9){
					if (curstatename == "02Shark2_sprint2" || curstatename == "02Shark2_sprint1"){
						spineName = "05Shark5_Switch3";
					}else{
						spineName = "03Shark3_Standby4";
					}
				}else if (bossstate == 5){
					spineName = "01Shark1_atk4";
				}else if (bossstate == 6){
					spineName = "01Shark1_atk5";
					strTostate = "03Shark3_Standby2";
				}else if (bossstate == 7){
					spineName = "01Shark1_atk5";
					strTostate = "03Shark3_Standby4";
				}else if (bossstate == 8){
					spineName = "05Shark5_Switch4";
				}
				else if (bossstate == 9){
					spineName = "10Shark10_Form2";
				}
				bossspineani.transform.localScale = new Vector3(-1,bossspineani.transform.localScale.y);
			}
			// State 4 uses one clip for every direction and overrides any choice made above.
			if (bossstate == 4){
				spineName = "01Shark1_atk1";
			}
		}else if(gettype() == BuildType.BuildBoss2){
			// BuildBoss2 chooses between two clip groups by direction pair. State 6 depends on the
			// phase: phases 1 and 2 have clips, and any other phase gives an empty name.
			if (dir == 0 || dir == 3){
				if (bossstate == 0){
					spineName = "12Lobster2_Standby";
				}else if (bossstate == 1){
					spineName = "11Lobster2_Move";
				}else if (bossstate == 3){
					spineName = "15Lobster2_crush2";
				}else if (bossstate == 4){
					spineName = "14Lobster2_dive1";
				}else if (bossstate == 5){
					spineName = "14Lobster2_dive2";
				}else if (bossstate == 2){
					spineName = "16Lobster2_Hit3";
				}else if(bossstate == 6){
					if (bossgphase == 2){
						spineName = "22Lobster2_atk3";
					}else if(bossgphase == 1){
						spineName = "15Lobster2_crush2";
					}
				}else if(bossstate == 7){
					spineName = "16Lobster2_Hit4";
				}
				else if (bossstate == 8){
					spineName = "16Lobster2_Hit2";
				}
				else if (bossstate == 9){
					spineName = "24Lobster1_Form1";
				}
			}else if (dir == 1 || dir == 2){
				if (bossstate == 0){
					spineName = "12Lobster1_Standby";
				}else if (bossstate == 1){
					spineName = "11Lobster1_Move";
				}else if (bossstate == 3){
					spineName = "15Lobster1_crush2";
				}else if (bossstate == 4){
					spineName = "14Lobster1_dive1";
				}else if (bossstate == 5){
					spineName = "14Lobster1_dive2";
				}else if (bossstate == 2){
					spineName = "16Lobster1_Hit3";
				}else if(bossstate == 6){
					if (bossgphase == 2){
						spineName = "22Lobster1_atk3";
					}else if(bossgphase == 1){
						spineName = "15Lobster1_crush2";
					}
				}
				else if(bossstate == 7){
					spineName = "16Lobster1_Hit4";
				}
				else if (bossstate == 8){
					spineName = "16Lobster1_Hit2";
				}
				else if (bossstate == 9){
					spineName = "24Lobster1_Form1";
				}
			}
		}else if(gettype() == BuildType.BuildBoss2_Tail){
			// The tail uses the same standby clip for states 0 and 1.
			if (dir == 0 || dir == 3){
				if (bossstate == 0){
					spineName = "19Lobster4_Standby";
				}else if (bossstate == 1){
					spineName = "19Lobster4_Standby";
				}
			}else if (dir == 1 || dir == 2){
				if (bossstate == 0){
					spineName = "19Lobster3_Standby";
				}else if (bossstate == 1){
					spineName = "19Lobster3_Standby";
				}
			}
		}else if(gettype() == BuildType.BuildBoss3){
			// In state 0, BuildBoss3 plays a clip and queues a follow-up; states 1 and 2 choose
			// their clip by phase 0 to 2.
			if (dir == 0 || dir == 3){
				if (bossstate == 0){
					spineName = "28_Conger1_Spe1_1";
					strTostate = "28_Conger1_Spe1_2";
				}else if (bossstate == 1){
					if (bossgphase == 0){
						spineName = "25_Conger2_dive1_1";
					}else if (bossgphase == 1){
						spineName = "25_Conger2_dive2_1";
					}else if(bossgphase == 2){
						spineName = "25_Conger2_dive3_1";
					}
				}else if (bossstate == 2){
					if (bossgphase == 0){
						spineName = "27_Conger2_Atk1_2";
					}else if (bossgphase == 1){
						spineName = "27_Conger2_Atk2_2";
					}else if(bossgphase == 2){
						spineName = "27_Conger2_Atk3_2";
					}
				}else if (bossstate == 4){
					spineName = "31_Conger1_summon3";
				}
			}else if (dir == 1 || dir == 2){
				if (bossstate == 0){
					spineName = "28_Conger1_Spe1_1";
					strTostate = "28_Conger1_Spe1_2";
				}else if (bossstate == 1){
					if (bossgphase == 0){
						spineName = "25_Conger1_dive1_1";
					}else if (bossgphase == 1){
						spineName = "25_Conger1_dive2_1";
					}else if(bossgphase == 2){
						spineName = "25_Conger1_dive3_1";
					}
				}else if (bossstate == 2){
					if (bossgphase == 0){
						spineName = "27_Conger1_Atk1_2";
					}else if (bossgphase == 1){
						spineName = "27_Conger1_Atk2_2";
					}else if(bossgphase == 2){
						spineName = "27_Conger1_Atk3_2";
					}
				}else if (bossstate == 4){
					spineName = "31_Conger1_summon3";
				}
			}
		}else if (gettype() == BuildType.BuildBoss4){
			spineName = getboss4spinename(bossstate,dir);
		}

		tostate = strTostate;
		return spineName;
	}

	/// <summary>
	/// States 0, 9 and 11 to 14 use fixed clips chosen by a direction pair; state 0 uses attdir,
	/// the others use imgdir. Every other state indexes arr by bossstate and appends a suffix.
	/// </summary>
	string getboss4spinename(int bossstate,int attdir){
		string result = string.Empty;
		string[] arr = new string[]{"32_Corsair1_Standby1_",
									"33_Corsair1_AtkGun1_",
									"33_Corsair1_AtkCannon1_",
									"33_Corsair1_AtkGun2_",
									"33_Corsair1_AtkCannon2_",
									"33_Corsair1_AtkFlamethrower1_",
									"33_Corsair1_AtkFlamethrower2_",
									string.Empty,string.Empty,
									"35_Corsair1_Move1_",
									"41_Corsair1_Die1_",
									string.Empty,
									string.Empty,
									string.Empty,
									"42_Corsair1_appear"
									};
		if (bossstate == 0){
			if (attdir == 0 || attdir == 3){
				result = "32_Corsair1_Standby1_4";
			}else if (attdir == 1 || attdir == 2){
				result = "32_Corsair1_Standby1_1";
			}
		}else if (bossstate == 9){
			if (imgdir == 0 || imgdir == 3){
				result = "35_Corsair1_Move1_4";
			}else if(imgdir == 1 || imgdir == 2){
				result = "35_Corsair1_Move1_1";
			}
		}else if(bossstate == 13){
			if (imgdir == 0 || imgdir == 3){
				result = "32_Corsair1_Standby1_4";
			}else if(imgdir == 1 || imgdir == 2){
				result = "32_Corsair1_Standby1_1";
			}
		}else if(bossstate == 11){
			if (imgdir == 0 || imgdir == 3){
				result = "34_Corsair1_Hit2_4";
			}else if(imgdir == 1 || imgdir == 2){
				result = "34_Corsair1_Hit2_1";
			}
		}else if(bossstate == 12){
			if (imgdir == 0 || imgdir == 3){
				result = "34_Corsair1_Hit1_4";
			}else if(imgdir == 1 || imgdir == 2){
				result = "34_Corsair1_Hit1_1";
			}
		}else if (bossstate == 14){
			if (imgdir == 0 || imgdir == 3){
				result = "42_Corsair1_appear4";
			}else if(imgdir == 1 || imgdir == 2){
				result = "42_Corsair1_appear1";
			}
		}else{
			// The suffix starts from attdir and is adjusted by imgdir. For example, attdir 0 with
			// imgdir 3 gives suffix 4, and attdir 2 with imgdir 1 gives suffix 1. bossstate must
			// stay within arr's 15 entries or the indexing throws.
			if (attdir == 0){
				result = arr[bossstate] +"3";
				if (imgdir == 2){
					result = arr[bossstate] +"3";
				}else if (imgdir == 3){
					result = arr[bossstate] +"4";
				}
			}else if (attdir == 1){
				result = arr[bossstate] +"1";
				if (imgdir == 2){
					result = arr[bossstate] +"1";
				}else if (imgdir == 3){
					result = arr[bossstate] +"2";
				}
			}else if (attdir == 2){
				result = arr[bossstate] +"2";
				if (imgdir == 0){
					result = arr[bossstate] +"2";
				}else if (imgdir == 1){
					result = arr[bossstate] +"1";
				}
			}else if (attdir == 3){
				result = arr[bossstate] +"4";
				if (imgdir == 0){
					result = arr[bossstate] +"4";
				}else if (imgdir == 1){
					result = arr[bossstate] +"3";
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns hard-coded clip lengths in seconds, and 0 for any unlisted type or state. For
	/// BuildBoss1, any non-empty name starts at 1.33 s and is then overridden for states 4 to 7.
	/// BuildBoss2_Tail has no entries and always gets 0.
	/// </summary>
	float getspineanitime(string strspinename){
		float result = 0f;

		if (gettype() == BuildType.BuildBoss1){
			if (strspinename != string.Empty){
				result = 1.33f;
			}
			if (bossstate == 4){
				result = 0.833f;
			}
			if (bossstate == 6 || bossstate == 7){
				result = 0.7f;
			}
			if (bossstate == 5){
				result = 1f;
			}
		}
		if (gettype() == BuildType.BuildBoss2){
			if (bossstate == 3){
				result = 1.53f;
			}
			else if (bossstate == 4){
				result = 0.667f;
			}
			else if (bossstate == 5){
				result = 0.667f;
			}
			else if (bossstate == 6){
				result = 1.5f;
			}
			else if (bossstate == 8){
				result = 0.33f;
			}
			else if (bossstate == 9){
				result = 1.2f;
			}
		}
		if (gettype() == BuildType.BuildBoss3){
			if (bossstate == 0){
				result = 0.33f;
			}else if (bossstate == 1){
				if (bossgphase == 0){
					result = 1.3f;
				}else if (bossgphase == 1){
					result = 1.3f;
				}else if (bossgphase == 2){
					result = 1.8f;
				}
			}else if (bossstate == 2){
				result = 0;
			}else if (bossstate == 4){
				result = 2.7f;
			}
		}else if (gettype() == BuildType.BuildBoss4){
			if (bossstate == 0){
				result = 0f;
			}else if (bossstate == 1){
				result = 0.667f;
			}else if (bossstate == 2){
				result = 1.3f;
			}else if (bossstate == 3){
				result = 5.22f;
			}else if (bossstate == 4){
				result = 4.66f;
			}else if (bossstate == 5){
				result = 1.3f;
			}else if (bossstate == 6){
				result = 4.6f;
			}else if (bossstate == 9){
				result = 0.6f;
			}
		}
		return result;
	}
	/// <summary>
	/// Index 0 is the loop flag for the first clip and index 1 the flag for the follow-up.
	/// BuildBoss2 loops states 0 to 2 and its tail loops states 0 and 1. BuildBoss3 and BuildBoss4
	/// loop only the follow-up of state 0.
	/// </summary>
	bool[] getspineloop(){
		bool[] result = new bool[2];
		result[0] = false;
		result[1] = false;
		if (type == BuildType.BuildBoss1){
			result[0] = false;
		}else if(type == BuildType.BuildBoss2){
			if (bossstate == 1 || bossstate == 0 || bossstate == 2){
				result[0] = true;
			}
		}else if(type == BuildType.BuildBoss2_Tail){
			if (bossstate == 1 || bossstate == 0){
				result[0] = true;
			}
		}else if(type == BuildType.BuildBoss3){
			if (bossstate == 0){
				result[0] = false;
				result[1] = true;
			}
		}else if(type == BuildType.BuildBoss4){
			if (bossstate == 0){
				result[0] = false;
				result[1] = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Clears the setPinkBossTarget mark on every cell in mainMap.maps.
	/// </summary>
	void clearBossAttackArea(){
		foreach(KeyValuePair<string,MapCell> keyvalue in mainMap.maps){
			keyvalue.Value.setPinkBossTarget(false);
		}
	}


	/// <summary>
	/// Phases change at 2/3 and 1/3 of maxhp; for maxhp 300, the thresholds are hp ≤ 200 and hp ≤
	/// 100. Only the BuildBoss1 and BuildBoss4 transitions return true. BuildBoss2 and BuildBoss3
	/// return false and report completion only through the callback.
	/// </summary>
	public bool setGphaseState(PageCallBack callback){
		bool result = false;
		if (type == BuildType.BuildBoss1){
			// BuildBoss1 moves from phase 0 to 1 and from phase 2 to 3 with empty delegates, so
			// the caller's callback is not run on any BuildBoss1 path.
			if (bossgphase == 0 && PirateShipdata.hp <= PirateShipdata.maxhp*2f/3f){
				setBossGphase(1,delegate() {
				});
				return true;
			}else if(bossgphase == 2 && PirateShipdata.hp <= PirateShipdata.maxhp*1f/3f){
				setBossGphase(3,delegate() {
				});
				return true;
			}
		}
		else if (type == BuildType.BuildBoss2){
			if (bossgphase == 0 && PirateShipdata.hp <= PirateShipdata.maxhp*2f/3f){

				// The sequence runs FinishEffBegin, state 4, a move to cell (3,3), state 5, state
				// 9, FinishEffEnd and then the phase change. Each step waits for the previous
				// step's timed callback.
				mainMap.FinishEffBegin(()=>{
					setBossState(4,imgdir,()=>{
						MapCell buildcell = mainMap.getMapCellofXY(3,3);
						setMapCell(buildcell, null, false);
						setBossState(5,imgdir,()=>{
							setBossState(9,imgdir,()=>{
								mainMap.FinishEffEnd(()=>{
									setBossGphase(1,()=>{
										if (callback != null){
											callback();
										}
									});
								});
							});
						});
					});
				});
			}else if(bossgphase == 1 && PirateShipdata.hp <= PirateShipdata.maxhp*1f/3f){
				mainMap.FinishEffBegin(()=>{
					setBossState(4,imgdir,()=>{
						MapCell buildcell = mainMap.getMapCellofXY(3,3);
						setMapCell(buildcell, null, false);
						setBossState(5,imgdir,()=>{
							setBossState(9,imgdir,()=>{
								mainMap.FinishEffEnd(()=>{
									setBossGphase(2,()=>{
										if (callback != null){
											callback();
										}
									});
								});
							});
						});
					});
				});
			}else{
				if (callback != null){
					callback();
				}
			}
		}else if (type == BuildType.BuildBoss3){
			if (bossgphase == 0 && PirateShipdata.hp <= PirateShipdata.maxhp*2f/3f){
				mainMap.FinishEffBegin(()=>{
					setBossState(4,imgdir,()=>{
						// count is shared by all four closures. The vortices are placed 0.1 s
						// apart, and the phase changes once the fourth one is placed.
						int count = 0;
						for (int i = 0; i < 4; i++)
						{
							GameMain.instance.StartCoroutine(DelayTimeRun(()=>{
								mainMap.AddBuildFromTypeRandomCell(BuildType.BuildVortex1,null);
								count++;
								if (count >= 4){
									mainMap.FinishEffEnd(()=>{
										setBossGphase(1,()=>{
											if (callback != null){
												callback();
											}
										});
									});
								}
							},0.1f*i));
						}
					});
				});
			}else if(bossgphase == 1 && PirateShipdata.hp <= PirateShipdata.maxhp*1f/3f){
				mainMap.FinishEffBegin(()=>{
					setBossState(4,imgdir,()=>{
						// Same as the first transition, but with eight vortices, and the phase
						// moves to 2.
						int count = 0;
						for (int i = 0; i < 8; i++)
						{
							GameMain.instance.StartCoroutine(DelayTimeRun(()=>{
								mainMap.AddBuildFromTypeRandomCell(BuildType.BuildVortex1,null);
								count++;
								if (count >= 8){
									mainMap.FinishEffEnd(()=>{
										setBossGphase(2,()=>{
											if (callback != null){
												callback();
											}
										});
									});
								}
							},0.1f*i));
						}
					});
				});
			}else{
				if (callback != null){
					callback();
				}
			}
		}else if (type == BuildType.BuildBoss4){
			// BuildBoss4 moves from phase 0 to 1 and then from 1 to 3, so this method never gives
			// it phase 2. Once no threshold is met, the callback runs directly.
			if (bossgphase == 0 && PirateShipdata.hp <= PirateShipdata.maxhp*2f/3f){
				setBossGphase(1,delegate() {
					if (callback != null){
						callback();
					}
				});
				return true;
			}else if(bossgphase == 1 && PirateShipdata.hp <= PirateShipdata.maxhp*1f/3f){
				setBossGphase(3,delegate() {
					if (callback != null){
						callback();
					}
				});	
				return true;
			}
			else{
				if (callback != null){
					callback();
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Plays state 3 facing the current imgdir and forwards the callback once that state's timed
	/// delay ends.
	/// </summary>
	public void setBoss1Type3(PageCallBack callback){
		setBossState(3,imgdir,delegate() {
			if (callback != null){
				callback();
			}
		});
	}
}
