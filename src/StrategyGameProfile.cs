/*
 * Holds the player's saved profile (gold, diamond, main mission progress, ad view count and the
 * equipped weapon, hat and equip ids) and mirrors it to a protobuf file at protobufFilePath. Every
 * property setter stores the new value and rewrites the whole file through WriteToProtobuf.
 * ReadFromProtobuf loads the file straight into the backing fields, so loading raises no events
 * and writes nothing back. The Gold and Diamond setters also pass the signed change to their
 * refresh callbacks, and the AdsCount setter fires AdsFinishedEvent after saving.
 */
using Google.Protobuf;
using System;
using System.IO;
using ZendaRa;

[Serializable]
public class StrategyGameProfile : ZendaRaObject {

	public int id;
	[UnityEngine.SerializeField] private int gold;
	[UnityEngine.SerializeField] private int diamond;
	/// <summary>
	/// 参数为变化值
	/// </summary>
	public Action<int> goldRefreshEvent;
	/// <summary>
	/// 参数为变化值
	/// </summary>
	public Action<int> diamondRefreshEvent;
	[UnityEngine.SerializeField] private string mainMissionProgress;
	/// <summary>
	/// 记录观看广告次数
	/// </summary>
	[UnityEngine.SerializeField] private int adsCount;
	/// <summary>
	/// 当前武器ID
	/// </summary>
	[UnityEngine.SerializeField] private string weaponId;
	/// <summary>
	/// 当前头盔ID
	/// </summary>
	[UnityEngine.HideInInspector][UnityEngine.SerializeField] 
	private string hatId;
	/// <summary>
	/// 当前装备ID
	/// </summary>
	[UnityEngine.SerializeField] private string equipId;
	[UnityEngine.HideInInspector]
	public Action AdsFinishedEvent;

	public int Gold
	{
		get 
        {
            return gold;
        }
		set
		{
			// The callback receives the difference, not the new total: going from 100 to 150
			// passes 50, and from 150 to 80 passes -70.
			int change = value - gold;
			gold = value;
			if (goldRefreshEvent != null)
			{
				goldRefreshEvent(change);
			}
			WriteToProtobuf();
		}
	}
	public int Diamond {
		get
		{
			return diamond;
		}
		set
		{
			int change = value - diamond;
			diamond = value;
			if (diamondRefreshEvent != null)
			{
				diamondRefreshEvent(change);
			}
			WriteToProtobuf();
		}
	}
	/// <summary>
	/// 0-自由模式； 1~N主线模式
	/// </summary>
	public string MainMissionProgress {
		get { 
			return mainMissionProgress;
		}
		set { 
			mainMissionProgress = value;
			WriteToProtobuf ();
		}
	}
	public int AdsCount {
		get { 
			return adsCount;
		}
		set { 
			adsCount = value;
			WriteToProtobuf ();
			// AdsFinishedEvent runs only after the new count has been written to the file.
			if (AdsFinishedEvent != null) {
				AdsFinishedEvent ();
			}
		}
	}
	public string WeaponId {
		get { 
			return weaponId;
		}
		set { 
			weaponId = value;
			WriteToProtobuf ();
		}
	}
	public string HatId {
		get { 
			return hatId;
		}
		set { 
			hatId = value;
			WriteToProtobuf ();
		}
	}
	public string EquipId {
		get { 
			return equipId;
		}
		set { 
			equipId = value;
			WriteToProtobuf ();
		}
	}

	public override void Init() {
		// The name passed to the base is the type name followed by id, e.g. "StrategyGameProfile0"
		// when id is 0, so id has to be set before Init.
		Initialize (GetType().Name + id);
	}

    public override void ReadFromProtobuf()
    {
        byte[] data = File.ReadAllBytes(protobufFilePath);
        ProfileDataProtobuf msg = ProfileDataProtobuf.Parser.ParseFrom(data);
        id = msg.Id;
        gold = msg.Gold;
        diamond = msg.Diamond;
        mainMissionProgress = msg.MainMissionProgress;
        adsCount = msg.AdsCount;
        weaponId = msg.WeaponId;
        hatId = msg.HatId;
        equipId = msg.EquipId;
    }
    public override void WriteToProtobuf()
    {
        // A fresh message is filled from every field on each call, and File.WriteAllBytes replaces
        // the previous file contents entirely.
        ProfileDataProtobuf msg = new ProfileDataProtobuf();
        msg.Id = id;
        msg.Gold = gold;
        msg.Diamond = diamond;
        msg.MainMissionProgress = mainMissionProgress;
        msg.AdsCount = adsCount;
        msg.HatId = hatId;
        msg.EquipId = equipId;
        msg.WeaponId = weaponId;
        byte[] data;
        using (MemoryStream stream = new MemoryStream())
        {
            msg.WriteTo(stream);
            data = stream.ToArray();
        }
        File.WriteAllBytes(protobufFilePath, data);
    }
}
