/*
 * Loads captain definitions from a binary streaming asset into a shared list and an id-keyed
 * dictionary, then serves lookups by id. The parameterless load clears the dictionary, opens the
 * stream and hands it to the reader overload. That overload reads a type table, then a count of
 * fixed-order records. GetCaptainDefBean reads the shared dictionary, so it finds entries only
 * after load has run.
 */
using System;
using System.Collections.Generic;

    public class CaptainDef
    {
        public static void load(){
			maps.Clear();
            JavaReader byteBuffer = PlatformTools.getStreamingAssetsData("/def/Captain.bin");
            load(byteBuffer);
        }

        public static List<CaptainDefBean> datas = new List<CaptainDefBean>();
        public static Dictionary<int, CaptainDefBean> maps = new Dictionary<int, CaptainDefBean>();
        
        public static void load(JavaReader din)
        {
			try{
				// The stream begins with a count followed by that many single-byte type codes,
				// which are kept in types but do not drive the parsing below.
				int tyCnt = din.readInt();
				types = new int[tyCnt];
				for(int i=0; i<types.Length; i++){
					types[i] = din.readByte();
				}
				int cnt = din.readInt();
				for (int i = 0; i < cnt; ++i)
				{
					// Fields must be read in exactly this order; any mismatch with the file layout
					// shifts every later value.
					CaptainDefBean temp = new CaptainDefBean();
					{temp.id = din.readInt();}
					{temp.name = din.readUTF();}
					{temp.type = din.readInt();}
					{temp.img = din.readUTF();}
					{temp.skinname = din.readUTF();}
					{temp.imgname = din.readUTF();}
					{temp.spinestand = din.readUTF();}
					{temp.spineopt = din.readUTF();}
					{temp.content = din.readUTF();}
					{temp.content1 = din.readUTF();}
					{temp.unlockgold = new AntiCrackNum(din.readInt());}
					{temp.skilltype = din.readInt();}
					{temp.skillcd = din.readInt();}
					{temp.skillvalue = din.readInt();}
					{temp.skillup = din.readFloat();}
					{temp.skillvalue1 = din.readInt();}
					{temp.skillup1 = din.readFloat();}
					{temp.value1 = din.readInt();}
					{temp.value2 = din.readInt();}
					{temp.value1up = din.readFloat();}
					{temp.value2up = din.readFloat();}
					{temp.subskillcd = din.readInt();}
					{temp.lvupgold = new AntiCrackNum(din.readInt());}
					{temp.lvmax = din.readInt();}
					{temp.contenten = din.readUTF();}
					{temp.content1en = din.readUTF();}
					{temp.nameen = din.readUTF();}
					{temp.unlock = din.readInt();}
					{temp.levelid = din.readInt();}
					{temp.price = din.readFloat();}
					{temp.payid = din.readUTF();}
					datas.Add(temp);
					// Dictionary.Add throws on a repeated id; the catch logs the stack trace and
					// the remaining records are skipped.
					maps.Add(temp.id, temp);
				}
				din.close();
			}catch (Exception e){
				UnityEngine.Debug.Log(e.StackTrace);
			}
        }
		
		public static CaptainDefBean GetCaptainDefBean(int id){
			CaptainDefBean temp = null;
			// TryGetValue leaves temp null when the id is absent, so callers get null instead of
			// an exception.
			maps.TryGetValue(id, out temp);
			return temp;
		}
		
		public const int BYTE = 0;
		public const int SHORT = 1;
		public const int INT = 2;
		public const int STRING = 3;
		public static int[] types;
    }
