/*
 * Declares the public fields and constructors of the five table classes, the other half of each
 * partial class whose static loaders fill them. Each field list follows the column order the text
 * and binary loaders read.
 */
using UnityEngine;
using System;


namespace Table {
	public partial class MailReward {
		public uint ID;
		public string Title;
		public string Content;
		public uint RewardType1;
		public uint RewardValue1;
		public uint RewardType2;
		public uint RewardValue2;
		public uint RewardType3;
		public uint RewardValue3;
		public uint RewardType4;
		public uint RewardValue4;
		/// <summary>
		/// Used by the loaders, which create an empty row and assign each field as it is parsed.
		/// </summary>
		public MailReward(){
		}
		/// <summary>
		/// Takes every column in table order. Nothing is validated, and the row is not added to
		/// _datas.
		/// </summary>
		public MailReward(uint ID,string Title,string Content,uint RewardType1,uint RewardValue1,uint RewardType2,uint RewardValue2,uint RewardType3,uint RewardValue3,uint RewardType4,uint RewardValue4){
			this.ID = ID;
			this.Title = Title;
			this.Content = Content;
			this.RewardType1 = RewardType1;
			this.RewardValue1 = RewardValue1;
			this.RewardType2 = RewardType2;
			this.RewardValue2 = RewardValue2;
			this.RewardType3 = RewardType3;
			this.RewardValue3 = RewardValue3;
			this.RewardType4 = RewardType4;
			this.RewardValue4 = RewardValue4;
		}
	}

	public partial class Map {
		public uint ID;
		public string Scenes;
		public string ConfigFile;
		public uint SmallMap;
		public uint MapSize;
		public string LoadRes;
		public ushort CameraView;
		public Map(){
		}
		/// <summary>
		/// Arguments line up with text cells 0 to 6 of the map table.
		/// </summary>
		public Map(uint ID,string Scenes,string ConfigFile,uint SmallMap,uint MapSize,string LoadRes,ushort CameraView){
			this.ID = ID;
			this.Scenes = Scenes;
			this.ConfigFile = ConfigFile;
			this.SmallMap = SmallMap;
			this.MapSize = MapSize;
			this.LoadRes = LoadRes;
			this.CameraView = CameraView;
		}
	}

	public partial class Message {
		public uint ID;
		public byte Type;
		public string Tip;
		public Message(){
		}
		/// <summary>
		/// Type is a byte here, matching the single byte the loaders read for it.
		/// </summary>
		public Message(uint ID,byte Type,string Tip){
			this.ID = ID;
			this.Type = Type;
			this.Tip = Tip;
		}
	}

	public partial class OpenBoxInfo {
		public uint ID;
		public uint CoinCurrent;
		public uint CoinMax;
		public string Descrip_Gold;
		public string Descrip_Coin;
		public string Descrip_Tank;
		public OpenBoxInfo(){
		}
		public OpenBoxInfo(uint ID,uint CoinCurrent,uint CoinMax,string Descrip_Gold,string Descrip_Coin,string Descrip_Tank){
			this.ID = ID;
			this.CoinCurrent = CoinCurrent;
			this.CoinMax = CoinMax;
			this.Descrip_Gold = Descrip_Gold;
			this.Descrip_Coin = Descrip_Coin;
			this.Descrip_Tank = Descrip_Tank;
		}
	}

	public partial class Parameters {
		public uint ID;
		public string Value;
		public Parameters(){
		}
		/// <summary>
		/// Value stays a string, as the loader stores the raw cell.
		/// </summary>
		public Parameters(uint ID,string Value){
			this.ID = ID;
			this.Value = Value;
		}
	}

}
