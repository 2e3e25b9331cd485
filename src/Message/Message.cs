/*
 * Defines messages carried on a RakNet BitStream, each framed by a compressed header of a byte
 * major command and a short minor command, followed by its own fields. Each Serialize writes that
 * header and then the fields, but each derived Unserialize reads only the fields. A receiver
 * therefore first runs BaseMessage.Unserialize to take the header, picks the class from the two
 * numbers, and then calls that class's Unserialize on the same stream. Fields must be read in the
 * same order they were written.
 */
using RakNet;
using TankProtocol;


namespace Message
{
//
//base start message, all message derived this
//
public class BaseMessage
{
	public BaseMessage()
	{
	}
	
	/// <summary>
	/// Writes nothing, so each derived class has to write its own header before its fields.
	/// </summary>
	public virtual void Serialize(BitStream stream)
	{
        
	}
	
	/// <summary>
	/// Fills majorCmd and then minorCmd, returning false on the first failed read and leaving the
	/// later value unchanged.
	/// </summary>
	public virtual bool Unserialize(BitStream stream)
	{
		// compatible with old protocol
		if(!stream.ReadCompressed(ref majorCmd)) 
		{
			return false;
		}
		
		if(!stream.ReadCompressed(ref minorCmd)) 
		{
			return false;
		}
		
		return true;
	}
	
	public byte majorCmd;
	
	public short minorCmd;
}


/// <summary>
/// The major command ids 1 to 5 live on these classes, but derived messages repeat them as literals
/// in their constructors and Serialize, so any change must be made in every one of those places.
/// </summary>
public class System : BaseMessage
{
	public const byte MAJOR_CMD = 1;
}

public class Battle : BaseMessage
{
	public const byte MAJOR_CMD = 2;
}

public class Logic : BaseMessage
{
	public const byte MAJOR_CMD = 3;
}	

public class DB : BaseMessage
{
	public const byte MAJOR_CMD = 4;
}

public class SocialServer : BaseMessage
{
	public const byte MAJOR_CMD = 5;
}

public class serverType_req : System
{
	public const short MINOR_CMD = 1;
	public serverType_req()
	{
		majorCmd = 1; minorCmd = 1;
	}
	
	public override void Serialize(BitStream stream)
	{
			
		// The casts make the written widths match the byte and short header fields that the base
		// reader expects.
		stream.WriteCompressed((byte)1);
		stream.WriteCompressed((short)1);
					
		stream.WriteCompressed(stype);
		stream.WriteCompressed(index);
	}
	
	public override bool Unserialize(BitStream stream)
	{
		if(!stream.ReadCompressed(ref stype))
		{
			return false;
		}
		if(!stream.ReadCompressed(ref index))
		{
			return false;
		}
		
		return true;
	}
	public int stype;
	public int index;
};

public class serverType_rsp : System
{
	public const short MINOR_CMD = 2;
	public serverType_rsp(): base()
	{
		majorCmd = 1; minorCmd = 2;
	}
	
	public override void Serialize(BitStream stream)
	{
		stream.WriteCompressed((byte)1);
		stream.WriteCompressed((short)2);
		stream.WriteCompressed(stype);
		stream.WriteCompressed(index);
	}
	
	public override bool Unserialize(BitStream stream)
	{
		
		if(!stream.ReadCompressed(ref stype))
		{
			return false;
		}
		if(!stream.ReadCompressed(ref index))
		{
			return false;
		}
		
		return true;
	}
	public int stype;
	public int index;
};



//
//相同消息ID，前be后fe
//
public class MessageLgMaBaHeader : System
{
	public const short MINOR_CMD = 3;
	public MessageLgMaBaHeader()
	{
		majorCmd = 1; minorCmd = 3;
	}
	
	public override void Serialize(BitStream stream)
	{
			
		stream.WriteCompressed((byte)1);
		stream.WriteCompressed((short)3);
		stream.WriteCompressed(fromType);
		stream.WriteCompressed(fromIndex);
		stream.WriteCompressed(toType);
		stream.WriteCompressed(toIndex);
		stream.WriteCompressed(msgId);
	}
	
	public override bool Unserialize(BitStream stream)
	{
		if(!stream.ReadCompressed(ref fromType))
		{
			return false;
		}
		if(!stream.ReadCompressed(ref fromIndex))
		{
			return false;
		}
		if(!stream.ReadCompressed(ref toType))
		{
			return false;
		}
		if(!stream.ReadCompressed(ref toIndex))
		{
			return false;
		}
		if(!stream.ReadCompressed(ref msgId))
		{
			return false;
		}
		
		return true;
	}
	public short fromType;
	public short fromIndex;
	public short toType;
	public short toIndex;
	public short msgId; //auto kill the client when received the first send msg, the first request/response must be login
};

public class SystemBattleCreateRsp : System
{
	public const short MINOR_CMD = 4;
	public SystemBattleCreateRsp()
	{
		majorCmd = 1; minorCmd = 4;
	}
	
	public override void Serialize(BitStream stream)
	{
			
		stream.WriteCompressed((byte)1);
		stream.WriteCompressed((short)4);
		stream.WriteCompressed(instanceID);
		stream.WriteCompressed(roomid);
		stream.WriteCompressed(tankid);
		stream.WriteCompressed(uid);
		stream.WriteCompressed(ip);
	}
	
	public override bool Unserialize(BitStream stream)
	{
		if(!stream.ReadCompressed(ref instanceID))
		{
			return false;
		}
		if(!stream.ReadCompressed(ref roomid))
		{
			return false;
		}
		if(!stream.ReadCompressed(ref tankid))
		{
			return false;
		}
		if(!stream.ReadCompressed(ref uid))
		{
			return false;
		}
		// ip is filled in place, which needs the non-null RakString that its initializer creates.
		if(!stream.ReadCompressed(ip))
		{
			return false;
		}
		
		return true;
	}
	
	public int instanceID;  //due to req and barrack is same message. use this id id identify is for player login
	public int roomid;
	public int tankid;
	public int uid;
	public RakString ip = new RakString();
};

}
