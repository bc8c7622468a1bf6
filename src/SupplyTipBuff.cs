/*
 * Shows queued supply notices over the main ship. showTip builds each notice, plays the first one
 * at once and keeps later ones hidden in a shared static list. A notice may pop in a label, hold
 * it and fade it out, then raise an image. When the rise ends it changes the ship's vigour by
 * type, destroys itself and fires its close callback. That callback removes the entry and starts
 * the last one left, so notices play one at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;


	public class SupplyTipBuff : PageBase
	{
		private UISprite img;

		private UISprite bg;

		private UILabel lab;

		private GameObject labobj;

		/// <summary>
		/// Notice kind set by settype; it picks the sprite and text, whether the label step runs
		/// and the vigour change.
		/// </summary>
		private int type;

		private MainMap mainmap;

		public int oldlv;

		private PageCallBackInt closeCallBack;

		/// <summary>
		/// Position passed to the close callback, which uses it to index listSupplyTip.
		/// </summary>
		private int index;

		/// <summary>
		/// Queue shared by all instances; the close callback destroys and removes the entry at a
		/// notice's stored index.
		/// </summary>
		private static List<SupplyTipBuff> listSupplyTip = new List<SupplyTipBuff>();

		private static PageCallBackInt ben;

		public override void PageAwake()
		{
			this.img = base.transform.Find("img").GetComponent<UISprite>();
			this.bg = base.transform.Find("labobj/bg").GetComponent<UISprite>();
			this.lab = base.transform.Find("labobj/lab").GetComponent<UILabel>();
			this.labobj = base.transform.Find("labobj").gameObject;
		}

		public override void PageStart()
		{
		}

		public void startAni()
		{
			base.gameObject.SetActive(true);
			this.img.gameObject.SetActive(false);
			this.labobj.gameObject.SetActive(true);
			// Types 4 to 7 skip the label pop-in and go straight to the image rise; other types
			// scale the label up from zero first.
			if (this.type == 4 || this.type == 5 || this.type == 6 || this.type == 7)
			{
				this.starLabAni();
			}
			else
			{
				this.labobj.transform.localScale = new Vector3(0f, 0f, 0f);
				// The coroutine runs on GameMain.instance, so it keeps going even if this object
				// is deactivated.
				GameMain.instance.StartCoroutine(this.init1());
			}
		}

		private IEnumerator init1()
		{
			// Waits 0.5 s, then scales the label up over 0.5 s with an overshooting ease; init2
			// then holds it for 1.5 s before the fade.
			yield return new WaitForSeconds(0.5f);
			Tweener tw = DoTweenUtil.DOScale(this.labobj.gameObject, new Vector3(1f, 1f, 1f), 0.5f);
			tw.SetEase(Ease.OutBack);
			GameMain.instance.StartCoroutine(this.init2());
			yield break;
		}

		public void starLabAni()
		{
			this.labobj.gameObject.SetActive(false);
			this.img.gameObject.SetActive(true);
			// The image starts 100 units down and rises to y = 1 over 1 s, while its alpha goes
			// from 0 to 1 in 0.2 s.
			this.img.transform.localPosition = new Vector3(0f, -100f, 0f);
			this.img.alpha = 0f;
			TweenAlpha.Begin(this.img.gameObject, 0.2f, 1f, 0f);
			Tweener tweener = DoTweenUtil.DOLocalMove(this.img.gameObject, new Vector3(0f, 1f, 0f), 1f);
			// Vigour change by type: 1 and 2 give -1, 3 gives +1, 4 and 5 give -10, and 6, 7 and
			// any other type give none. The notice is destroyed before its callback runs.
			tweener.onComplete += delegate
			{
				if (this.type == 1 || this.type == 2)
				{
					this.mainmap.getMainShip().VigourEff(-1);
				}
				else if (this.type == 3)
				{
					this.mainmap.getMainShip().VigourEff(1);
				}
				else if (this.type == 4 || this.type == 5)
				{
					this.mainmap.getMainShip().VigourEff(-10);
				}
				this.DestroyEx();
				if (this.closeCallBack != null)
				{
					this.closeCallBack(this.index);
				}
			};
		}

		public override void PageUpate()
		{
		}

		internal void setCloseCallBack(PageCallBackInt closecallback)
		{
			this.closeCallBack = closecallback;
		}

		private IEnumerator init2()
		{
			yield return new WaitForSeconds(1.5f);
			// Fades the label to zero over 0.2 s and starts the image rise only once the fade has
			// finished.
			TweenAlpha tween = TweenAlpha.Begin(this.labobj.gameObject, 0.2f, 0f, 0f);
			tween.SetOnFinished(delegate
			{
				this.starLabAni();
			});
			yield break;
		}

		private void setid(int count)
		{
			this.index = count;
		}

		/// <summary>
		/// Destroys every queued notice and empties the list, so the next one plays at once.
		/// </summary>
		public static void clearSupplyTip()
		{
			for (int i = 0; i < SupplyTipBuff.listSupplyTip.Count; i++)
			{
				SupplyTipBuff.listSupplyTip[i].DestroyEx();
			}
			SupplyTipBuff.listSupplyTip.Clear();
		}

		public void settype(int type)
		{
			this.type = type;
			// These defaults cover type 0 and any value outside 1 to 7.
			string imgname = "Consumption in half1";
			string labtext = Lan.Common[8];
			if (type == 1)
			{
				imgname = "Consumption in half2";
				labtext = Lan.Common[8];
			}
			else if (type == 2)
			{
				imgname = "Consumption in half1";
				labtext = Lan.Common[9];
			}
			else if (type == 3)
			{
				imgname = "Consumption to restore";
				labtext = Lan.Common[38];
			}
			else if (type == 4)
			{
				imgname = string.Empty;
				labtext = Lan.Common[5];
			}
			else if (type == 5)
			{
				imgname = string.Empty;
				labtext = Lan.Common[4];
			}
			else if (type == 6)
			{
				imgname = "bulaoshouchengfanbei";
				labtext = string.Empty;
			}
			else if (type == 7)
			{
				imgname = "zhanlipinfanbei";
				labtext = string.Empty;
			}
			this.lab.text = labtext;
			// An empty name clears the sprite. Otherwise English builds add an "en" suffix, so
			// "Consumption to restore" becomes "Consumption to restoreen", and the sprite is
			// resized to the new image.
			if (imgname != string.Empty)
			{
				this.img.spriteName = imgname + (Statics.isEN() ? "en" : string.Empty);
				this.img.refreImgSize();
			}
			else
			{
				this.img.spriteName = string.Empty;
			}
		}

		public override void DestroyEx()
		{
			base.DestroyEx();
		}

		public override void ShowInit()
		{
			base.ShowInit();
			// Resets all per-notice state and restores full alpha and unit scale, so a shown
			// notice starts its animations from a known state.
			this.index = 0;
			this.type = 0;
			this.oldlv = 0;
			this.closeCallBack = null;
			this.img.alpha = 1f;
			this.lab.alpha = 1f;
			base.gameObject.transform.localScale = Vector3.one;
		}

		public static SupplyTipBuff showTip(int type, MainMap mainmap, int oldlv)
		{
			// Each notice is parented under the main ship and placed 200 units above it.
			SupplyTipBuff tip = Prefabs.addObj(mainmap.getMainShip().gameObject, Prefabs.SupplyTipBuff).GetComponent<SupplyTipBuff>();
			tip.transform.localPosition = new Vector3(0f, 200f, 0f);
			tip.mainmap = mainmap;
			tip.oldlv = oldlv;
			tip.setCloseCallBack(delegate(int index)
			{
				// Removes the finished entry and, if any entries remain, starts the one at the end
				// of the list.
				SupplyTipBuff.listSupplyTip[index].DestroyEx();
				SupplyTipBuff.listSupplyTip.RemoveAt(index);
				if (SupplyTipBuff.listSupplyTip.Count > 0)
				{
					int last = SupplyTipBuff.listSupplyTip.Count - 1;
					SupplyTipBuff.listSupplyTip[last].startAni();
				}
			});
			// With an empty queue the notice gets index 0 and plays at once. Otherwise it is
			// stored with Count - 1, read before Add, and stays hidden until a callback starts it.
			if (SupplyTipBuff.listSupplyTip.Count <= 0)
			{
				tip.setid(SupplyTipBuff.listSupplyTip.Count);
				SupplyTipBuff.listSupplyTip.Add(tip);
				tip.settype(type);
				tip.startAni();
			}
			else
			{
				tip.setid(SupplyTipBuff.listSupplyTip.Count - 1);
				SupplyTipBuff.listSupplyTip.Add(tip);
				tip.settype(type);
				tip.gameObject.SetActive(false);
			}
			return tip;
		}
	}
