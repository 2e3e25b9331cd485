/*
 * Declares contracts only, with no method bodies, so every behaviour comes from implementing
 * classes. IObject is the common base that IStateObject and IMoveObject extend, and IStateObject
 * reaches its states through an IStateContainer that can be swapped by SetStateContainer. IPart
 * links parts into a parent and child tree keyed by TankPartEnum. IWeapon builds on ICD, and
 * ITurret adds aiming and burst settings on top of IWeapon.
 */
using System;
using UnityEngine;

public interface IGuide
{
	//if return true then continue else end guide
	bool OnGuide(string param);
}

/// <summary>
/// The values start at 1, so default(LuaEnumType), which is 0, matches no named member.
/// </summary>
public enum LuaEnumType
{
	AAA = 1,
	BBB = 2,
	CCC = 3,
	DDD = 4
}

public interface ILuaWrap
{
	void	Register();
}

public interface ILoader
{
	void	OnFinish( Parameters p );
	void	LoadResources( Parameters p );
	void	Reset();
	void	ReLoad( Parameters p );
	void	OnClose();
	void	SetScenario( EScenario e );
}

public interface IObject
{
	Transform	GetTransform();
	Transform	GetDummy( string name );
	void SetGroup( string tagName );
	string GetGroup();
	//visible
	void Show( bool b );
	
	void Destroy();
	
	void SetPlayerID( uint id );
	uint GetPlayerID();

	bool IsVisible();
	bool IsInSight();

	void Activate();

}

public interface IStateContainer
{
	bool AddState( EObjectState state );
	
	bool RemoveState( EObjectState state );
	
	bool HasState( EObjectState state );
}

public interface IStateObject : IObject
{
	IStateContainer GetStateContainer();
	void SetStateContainer( IStateContainer state );
}

/// <summary>
/// All is U3dObj | NetObj (1 | 2 = 3), so the values can be combined and tested as bits.
/// </summary>
public enum ObjAmbig
{
	None = 0,
	U3dObj = 1,
	NetObj = 2,
	All = 3
}

public interface INetObject
{
	void UpdatePos( Vector3 pos, float t );

	void UpdateRot( Vector3 rot, float t );

	void SetPos( Vector3 pos );
}


public interface IMoveObject : IObject
{
	void	Move();
	float	GetSpeed();
}

public interface IObjectVisual
{
	void OnBirth();

	void OnDead();

	void OnMove();

	void OnAttack();

	void OnHit( Vector3 point );

	void OnSkill( int id );

	void OnIdle();
	
	void Activate( bool b );

	void ProcessWeather();
}

public interface IPart
{
	void FixedUpdate();
	
	bool IsFixedUpdate();
	
	void Init();
	
	void Update();
	
	void LateUpdate();
	
	void UpdateParameters();
	
	void SetParent( IPart part );
	
	void SetChildPart( IPart part );
	
	IPart GetParent();
	/// <summary>
	/// Children are fetched by TankPartEnum, but SetChildPart passes no type, so the child's own
	/// GetPartType is the only key this contract carries.
	/// </summary>
	IPart GetChildPart( TankPartEnum type );

	TankPartEnum GetPartType();
	
	void SetType( TankPartEnum type );
	
	Transform GetTransform();

	void SetTransform( Transform t );

	void OnDestroy();

	void Broke( bool b );
}

/// <summary>
/// ICD is listed here and again through IWeapon; C# merges them, so one set of ICD members serves
/// both.
/// </summary>
public interface ITurret : ICD, IWeapon
{
	float GetFireSpeed();

	void SetFireAngle( float f );

	void SetFireDir( Vector3 dir );

	Vector3 GetFireDir();

	float GetFireAngle();

	void SetRunningFire( int total, int time, float gap );
	
	void PreFire();
}

public interface IWeapon : ICD
{
	bool CanFire();

	void SetTransform( Transform transform );

	void Update();

	/// <summary>
	/// Omitting the argument in a call through IWeapon gives true; a default on the implementing
	/// class applies only to calls made through that class type.
	/// </summary>
	void Fire( bool updatecd = true );

	void SetFirePos( Transform t );

	Transform GetFirePos();

	Transform GetTransform();


	void	UpdateNextFireCD();

	void	SetStartTime();

	void SetBurst( bool b );
}

public interface IPoolObj
{
	Component GetComponent();
}

public interface IRegisteredComponent
{
	Type GetRegisteredComponentBaseClassType();
}

public interface ISimplePoolObj
{
	void	Use();
	bool	CanUse();
	void	ReUse( float t );
}

/// <summary>
/// Internal, so only code in the same assembly can see or implement it.
/// </summary>
internal interface ISingletonMonoBehaviour
{
	bool isSingletonObject { get; }
}
