/*
 * Checks what the game writes to disk. That covers a GameData round trip, the DataBase check, the
 * second save used for recovery, the GamePro uuid check, preferences in PlayerPrefs, the language
 * choice, and the JavaReader format the beans use. SavePath joins Statics.applicationpath,
 * mainArchivePath and a record name to reach those files directly.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
	static string SavePath(string name)
	{
		return Statics.applicationpath + Statics.mainArchivePath + name;
	}

	[Fact]
	public void NextStartReadsTheSaveBackValueForValue()
	{
		GameData g = Sea.NewGame();
		LocalDataPrefs.AddGold(new AntiCrackNum(1234));
		g.subEnergy();
		g.addKillPirateNum();
		g.setCurPortIndex(5);
		g.setTaskBeforePro(11, new AntiCrackNum(1));
		// The name holds a NUL and Chinese text, and both must survive the write and the read.
		g.levelArchives.username = "船长\0Ann";
		g.userbean.getWeaponItem(g.userbean.ShipItemId[0]).addlv();
		g.userbean.unLockCaptainType(1);
		g.userbean.lvupcaptioan(0);
		g.userbean.RemoveWeapon(g.userbean.addWeaponItem(3));
		g.getListTaskInfos()[2].lists[1].value = 7;
		g.isCanAddCup();
		g.userbean.refrecaptain();
		g.Save(false, 0);
		string before = g.getUserDataBytes();

		GameData next = Sea.Restart();
		Assert.NotSame(g, next);
		// The hex after Save must equal the hex read back after Restart, so every saved field
		// returns; gold is 100 + 1234 = 1334.
		Assert.Equal(before, next.getUserDataBytes());
		Assert.Equal(1334, next.getGold());
		Assert.Equal(9f, next.getEnergy());
		Assert.Equal("船长\0Ann", next.levelArchives.username);
		Assert.Equal(1, next.userbean.getCaptainBean(0).lv.getValue());
		Assert.Equal(7, next.getTaskPro(2, 1));
	}

	[Fact]
	public void OneChangedByteFailsTheCheck()
	{
		Sea.NewGame();
		DataBase db = new DataBase(Statics.mainArchivePath, "GameData1");
		db.setAntiCrack(true);
		Assert.True(db.isLegal());
		byte[] b = File.ReadAllBytes(SavePath("GameData1"));
		// One flipped bit in byte 3 is enough for the check to reject the record.
		b[3] ^= 1;
		File.WriteAllBytes(SavePath("GameData1"), b);
		Assert.False(db.isLegal());
		// A record stored without the check has no hash to cut off.
		DataBase plain = new DataBase(Statics.mainArchivePath, "Plain");
		plain.putInt(7);
		plain.storeRec();
		// The plain record is just the int's four bytes and reads back 7.
		Assert.Equal(4, plain.getCrackedRec().Length);
		Assert.Equal(7, plain.getCrackedInputStream().readInt());
	}

	[Fact]
	public void ResetStartsOverAndRecoveryReadsTheSecondSave()
	{
		GameData g = Sea.NewGame();
		LocalDataPrefs.AddGold(new AntiCrackNum(400));
		g.Save1();
		Assert.True(DataBase.isLegal(File.ReadAllBytes(SavePath("GameData2"))));
		LocalDataPrefs.resetGameData();
		GameData reset = LocalDataPrefs.gameData;
		Assert.NotSame(g, reset);
		Assert.Equal(100, reset.getGold());
		Assert.True(reset.isGuideEnd(99));
		Assert.Equal(Tool.currentTimeMillis() + LevelData.getAddGiftTime(), reset.giftendtime, 5000.0);
		// Recovery loads GameData2 into the same GameData that reset holds and saves it, so a
		// restart also sees 500.
		LocalDataPrefs.recoveryGameData();
		Assert.Equal(500, reset.getGold());
		Assert.Equal(500, Sea.Restart().getGold());
	}

	[Fact]
	public void DeviceArchiveMadeUnderAnotherUuidIsReset()
	{
		Sea.NewGame();
		Assert.Equal(LocalDataPrefs.UUID, LocalDataPrefs.gamePro.uuid);
		GamePro other = new GamePro();
		other.uuid = "otherA";
		other.Save();
		// The restart finds a uuid other than this device's and rewrites GamePro1 with the
		// device's own.
		Sea.Restart();
		Assert.Equal(LocalDataPrefs.UUID, LocalDataPrefs.gamePro.uuid);
		DataBase db = new DataBase(Statics.mainArchivePath, "GamePro1");
		db.setAntiCrack(true);
		GamePro saved = new GamePro();
		saved.read(db.getCrackedInputStream());
		Assert.Equal(LocalDataPrefs.UUID, saved.uuid);
	}

	[Fact]
	public void PreferencesAreKeptOnDisk()
	{
		string dir = World.Fresh();
		Assert.True(LocalDataPrefs.isMusic && LocalDataPrefs.isSound);
		Assert.Equal(-1, LocalDataPrefs.getLan());
		LocalDataPrefs.isMusic = false;
		LocalDataPrefs.SaveLan(0);
		LocalDataPrefs.SaveGuide();
		LocalDataPrefs.setName("船长");
		LocalDataPrefs.setbanstr("ban");
		LocalDataPrefs.setadtype(2);
		for (int i = 0; i < 55; i++)
		{
			// 55 calls leave switchnum at its cap of 50.
			LocalDataPrefs.addswich();
		}
		LocalDataPrefs.setbug4();
		LocalDataPrefs.SaveTheme("3", 7);
		LocalDataPrefs.SaveBossNum("2", "boss");
		string uuid = LocalDataPrefs.UUID;
		// Elsewhere and back: PlayerPrefs reads its file again.
		Application.persistentDataPath = Path.Combine(dir, "elsewhere");
		Assert.Equal(-1, LocalDataPrefs.getLan());
		Application.persistentDataPath = dir;
		Assert.Equal(new object[] { false, true, 0, 1, "船长", "ban", 2, 50, 1, 0, 0, 7, "boss", uuid },
			new object[] { LocalDataPrefs.isMusic, LocalDataPrefs.isSound, LocalDataPrefs.getLan(), PlayerPrefs.GetInt("strGuide"),
				LocalDataPrefs.getName(), LocalDataPrefs.getbanstr(), LocalDataPrefs.getadtype(), LocalDataPrefs.switchnum(),
				LocalDataPrefs.getbug4(), LocalDataPrefs.getbug3(), LocalDataPrefs.getbug7(), LocalDataPrefs.readThemeNum("3"),
				LocalDataPrefs.readBossNum("2"), LocalDataPrefs.UUID });
		Assert.Equal(PlayerPrefs.GetString("uuidkey") + "A", uuid);
	}

	[Theory]
	[InlineData(0, "en-US", true, false)]
	[InlineData(1, "zh-CN", false, true)]
	[InlineData(-1, "zh-CN", true, false)]
	[InlineData(-1, "fr-FR", false, true)]
	public void LanguageIsTheStoredOneOrTheSystems(int lan, string culture, bool cn, bool en)
	{
		World.Fresh();
		// -1 stores nothing, so the system UI culture decides: Chinese gives CN, any other EN.
		if (lan != -1)
		{
			LocalDataPrefs.SaveLan(lan);
		}
		CultureInfo keep = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		try
		{
			Assert.Equal(new[] { cn, en }, new[] { Statics.isCN(), Statics.isEN() });
		}
		finally
		{
			// The culture is process-wide, so it is restored even when the assertion fails.
			CultureInfo.CurrentUICulture = keep;
		}
	}

	[Fact]
	public void JavaReaderKeepsJavasByteOrderAndModifiedUtf8()
	{
		JavaReader w = new JavaReader();
		w.setBinaryWriter(new BinaryWriter(new MemoryStream()));
		w.writeInt(258);
		w.writeShort(-2);
		w.writeUTF("a\0é中");
		w.writeLong(1);
		w.writeFloat(1f);
		w.writeBoolean(true);
		byte[] b = w.toByteArray();
		Assert.Equal("00000102FFFE000861C080C3A9E4B8AD00000000000000013F80000001", Tool.bytestostring(b));
		JavaReader r = Sea.Reader(b);
		Assert.Equal(258, r.readInt());
		// The short -2 is read as two single bytes; readByte gives the first, 0xFF, signed as -1.
		Assert.Equal(-1, r.readByte());
		r.readByte();
		Assert.Equal("a\0é中", r.readUTF());
		Assert.Equal(1L, r.readLong());
		Assert.Equal(1f, r.readFloat());
		// Only the boolean's byte remains.
		Assert.Equal(1, r.available());
	}

	[Fact]
	public void BeanKeepsNullsSkipsPrivateFieldsAndStopsQuietlyAtShortData()
	{
		Sea.NewGame();
		UserBean u = new UserBean();
		u.captainid = 7;
		u.ShipItemId[1] = "x";
		u.listcaptain.Add(new CaptainBean(3));
		u.listnewweapons = null;
		byte[] b = u.getData();
		UserBean back = new UserBean();
		back.read(b);
		// Null strings and a null list come back as null.
		Assert.Equal(new object[] { null, "x", 3, null }, new object[] { back.ShipItemId[0], back.ShipItemId[1], back.listcaptain[0].capid, back.listnewweapons });
		UserBean older = new UserBean();
		// Reading only the first 6 bytes fills captainid and stops without an error, leaving later
		// fields at their defaults.
		older.read(b[..6]);
		Assert.Equal(7, older.captainid);
		Assert.Equal(4, older.ShipItemId.Length);
		// id, lv and uid; the private price step is not saved.
		Assert.Equal(4 + 4 + 1 + 2 + 3, new WeaponItemBean("abc", 1).getData().Length);
	}
}
