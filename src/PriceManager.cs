/*
 * Holds the gem prices for a game shop and reports whether the player can afford something they
 * have not bought yet. Start builds each price table once, in a fixed order, so list positions
 * line up with ball, device, item and upgrade-level numbers. Start also refreshes a timed free-gem
 * allowance. The Get_IsCheck methods read the gem total and purchase flags as strings through
 * DataManager's Load_Data and compare them against those tables; a missing key stands for zero
 * gems, level 0 or not bought. One instance is published through Shared and kept alive across
 * scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PriceManager: MonoBehaviour
{
	/// <summary>
	/// Set in Start and cleared in OnDestroy, so Shared returns null before this component's Start
	/// has run and after it is destroyed.
	/// </summary>
	private static PriceManager m_Instance = null;

	/// <summary>
	/// Cached DataManager.Shard. Each Get_IsCheck method refills it when null, so those methods can
	/// reach the store before Start. The price lists, however, stay empty until Start fills them,
	/// so indexing them before then throws.
	/// </summary>
	private DataManager m_DataManager;	
	
	/// <summary>
	/// Each upgrade list holds ten prices, one per level 0 to 9, appended by Add_UpGrade_Price from
	/// Start. The stored level of an upgrade is used directly as the index of the price of its next
	/// level.
	/// </summary>
	public List<COMMON.st_UpGrade_Price> 	m_UpGrade_MaxCount_List = new List<COMMON.st_UpGrade_Price>();
	public List<COMMON.st_UpGrade_Price> 	m_UpGrade_MaxCollision_List = new List<COMMON.st_UpGrade_Price>();
	public List<COMMON.st_UpGrade_Price> 	m_UpGrade_GageSpeed_List = new List<COMMON.st_UpGrade_Price>();
	public List<COMMON.st_UpGrade_Price> 	m_UpGrade_Ball_Appear_List = new List<COMMON.st_UpGrade_Price>();
	public List<COMMON.st_UpGrade_Price> 	m_UpGrade_Gem_Appear_List = new List<COMMON.st_UpGrade_Price>();
	public List<COMMON.st_UpGrade_Price> 	m_UpGrade_BombBlock_Appear_List = new List<COMMON.st_UpGrade_Price>();
	public List<COMMON.st_UpGrade_Price> 	m_UpGrade_Banana_Appear_List = new List<COMMON.st_UpGrade_Price>();
	public List<COMMON.st_UpGrade_Price>	m_UpGrade_Pig_Appear_List = new List<COMMON.st_UpGrade_Price>();
	public List<COMMON.st_UpGrade_Price>	m_UpGrade_Fever_Appear_List = new List<COMMON.st_UpGrade_Price>();

	/// <summary>
	/// Marble prices indexed by ball number, 33 entries from 0 to 32. Index 0 is filled, but the
	/// all-balls check starts at 1.
	/// </summary>
	public List<COMMON.st_Marble_Price>		m_MarblePrice_List = new List<COMMON.st_Marble_Price>();
	/// <summary>
	/// Parallel to m_MarblePrice_List: entry i belongs to the marble priced at
	/// m_MarblePrice_List[i]. This holds only while Start adds exactly one price and one bonus per
	/// marble, in the same order.
	/// </summary>
	public List<int>						m_Marble_BonusCount = new List<int>();
	/// <summary>
	/// Device prices indexed by device number, 33 entries from 0 to 32, read by index in the same
	/// way as the marble table.
	/// </summary>
	public List<COMMON.st_Device_Price>		m_DevicePrice_List = new List<COMMON.st_Device_Price>();
	/// <summary>
	/// Parallel to m_DevicePrice_List, under the same one-price-one-bonus pairing rule as
	/// m_Marble_BonusCount.
	/// </summary>
	public List<int>						m_Device_BonusCount = new List<int>();

	/// <summary>
	/// Item price tables: banana entry k serves item id 1001+k, bomb entry k serves id 1101+k, and
	/// beam entry k serves id 1201+k. For example, id 1203 reads m_BeamPrice_List[2], which is
	/// 15000.
	/// </summary>
	public List<COMMON.st_Device_Price>		m_BananaPrice_List = new List<COMMON.st_Device_Price>();
	public List<COMMON.st_Device_Price>		m_BombPrice_List = new List<COMMON.st_Device_Price>();
	public List<COMMON.st_Device_Price>		m_BeamPrice_List = new List<COMMON.st_Device_Price>();
	//==================================================================
	public static PriceManager Shared
	{
		get
		{
			// Returns the instance Start registered; no instance is created here, so callers must
			// handle null.
			return m_Instance;
		}
	}
	//==================================================================
	void OnDestroy()
	{
		// Empties the upgrade, marble and device tables and drops the cached store. The static
		// reference is cleared last, so later Shared calls return null.
		m_UpGrade_MaxCount_List.Clear();
		m_UpGrade_MaxCount_List	= null;
		m_UpGrade_MaxCollision_List.Clear();
		m_UpGrade_MaxCollision_List	= null;
		m_UpGrade_GageSpeed_List.Clear();
		m_UpGrade_GageSpeed_List	= null;
		m_UpGrade_Ball_Appear_List.Clear();
		m_UpGrade_Ball_Appear_List	= null;
		m_UpGrade_Gem_Appear_List.Clear();
		m_UpGrade_Gem_Appear_List	= null;
		m_UpGrade_BombBlock_Appear_List.Clear();
		m_UpGrade_BombBlock_Appear_List	= null;
		m_UpGrade_Banana_Appear_List.Clear();
		m_UpGrade_Banana_Appear_List	= null;
		m_UpGrade_Pig_Appear_List.Clear();
		m_UpGrade_Pig_Appear_List	= null;
		m_UpGrade_Fever_Appear_List.Clear();
		m_UpGrade_Fever_Appear_List	= null;

		m_MarblePrice_List.Clear();		
		m_MarblePrice_List	= null;

		m_DevicePrice_List.Clear();
		m_DevicePrice_List	= null;

		m_DataManager		= null;

		m_Instance			= null;
	}
	//==================================================================
	void Start () 
	{
		// Keeps this object alive across scene loads, so the tables built below persist and stay
		// reachable through Shared.
		DontDestroyOnLoad( this.gameObject );		

		// Published in Start rather than Awake, so a script that reads Shared in its own Awake, or
		// in a Start that runs before this one, gets null.
		m_Instance = this;
		m_DataManager = DataManager.Shard;


		///UpGrade
		for( int i = 0; i <=  8; i++)
		{
			// Casts 0 through 8 to eUpGradeType, giving nine upgrade types ten rising prices each.
			// Add_UpGrade_Price routes by type, so an int with no matching branch would add
			// nothing. Level 0 costs 100 and level 9 costs 10200.
			Add_UpGrade_Price(  (COMMON.eUpGradeType) i, 100);
			Add_UpGrade_Price(  (COMMON.eUpGradeType) i, 200);
			Add_UpGrade_Price(  (COMMON.eUpGradeType) i, 400);
			Add_UpGrade_Price(  (COMMON.eUpGradeType) i, 800);
			Add_UpGrade_Price(  (COMMON.eUpGradeType) i, 1600);
			Add_UpGrade_Price(  (COMMON.eUpGradeType) i, 2400);
			Add_UpGrade_Price(  (COMMON.eUpGradeType) i, 3600);
			Add_UpGrade_Price(  (COMMON.eUpGradeType) i, 5200);
			Add_UpGrade_Price(  (COMMON.eUpGradeType) i, 7600);
			Add_UpGrade_Price(  (COMMON.eUpGradeType) i, 10200);
		}


		


		// The Nth Add_Ball_Price call sets index N-1, and the bonus added right after it shares
		// that index. Example: the eighth pair, index 7, is price 15000 with bonus 10. Inserting
		// or removing a line shifts every later ball number.
		Add_Ball_Price( 0);//Standard    
		m_Marble_BonusCount.Add(1);
		Add_Ball_Price( 0);//BluesBrawls 
		m_Marble_BonusCount.Add(3);
		Add_Ball_Price( 500);//Classic		
		m_Marble_BonusCount.Add(1);
		Add_Ball_Price( 800);//Cheap		
		m_Marble_BonusCount.Add(1);
		Add_Ball_Price( 1200);//HardHit	
		m_Marble_BonusCount.Add(2);
		// Entries priced 99999999 pass the affordability checks only when the stored gem total is
		// at least 99999999, a value that still fits in an int.
		Add_Ball_Price( 99999999);//ConvexDelta
		m_Marble_BonusCount.Add(2);
		Add_Ball_Price( 2000);//ComboHit		
		m_Marble_BonusCount.Add(2);
		Add_Ball_Price( 15000);//DropBalls		
		m_Marble_BonusCount.Add(10);
		Add_Ball_Price( 3000);//Small		
		m_Marble_BonusCount.Add(3);
		Add_Ball_Price( 4000);//Large		
		m_Marble_BonusCount.Add(3);
		Add_Ball_Price( 2000);//Soft		
		m_Marble_BonusCount.Add(2);
		Add_Ball_Price( 3000);//Hard      
		m_Marble_BonusCount.Add(3);
		Add_Ball_Price( 6000);//Heavy       
		m_Marble_BonusCount.Add(4);
		Add_Ball_Price( 6000);//Static 
		m_Marble_BonusCount.Add(4);
		Add_Ball_Price( 6000);//Jumble  
		m_Marble_BonusCount.Add(4);
		Add_Ball_Price( 8000);//Amazing		
		m_Marble_BonusCount.Add(5);
		Add_Ball_Price( 99999999);//Burstas       
		m_Marble_BonusCount.Add(5);
		Add_Ball_Price(10000);////Laser   
		m_Marble_BonusCount.Add(6);
		Add_Ball_Price(99999999);//Clicker   
		m_Marble_BonusCount.Add(7);
		Add_Ball_Price(20000);//0verTimer       
		m_Marble_BonusCount.Add(12);
		Add_Ball_Price(8000);//Fast           
		m_Marble_BonusCount.Add(5);
		Add_Ball_Price(9000);//TrippleHit     
		m_Marble_BonusCount.Add(6);
		Add_Ball_Price(9000);//Speed         
		m_Marble_BonusCount.Add(6);
		Add_Ball_Price(9000);//Battle      
		m_Marble_BonusCount.Add(6);
		Add_Ball_Price(15000);//Ultimate   
		m_Marble_BonusCount.Add(10);	
		Add_Ball_Price(5000);//Invisible 
		m_Marble_BonusCount.Add(3);		
		Add_Ball_Price(10000);//Donald       
		m_Marble_BonusCount.Add(7);		
		Add_Ball_Price(99999999);//Mickey   
		m_Marble_BonusCount.Add(5);
		Add_Ball_Price(10000);//Random    
		m_Marble_BonusCount.Add(6);
		Add_Ball_Price(10000);//Bouncing 
		m_Marble_BonusCount.Add(6);
		Add_Ball_Price(3000);//Magnetic 
		m_Marble_BonusCount.Add(3);
		Add_Ball_Price(4000);//Happiness		
		m_Marble_BonusCount.Add(3);
		Add_Ball_Price(5000);//Geometry		
		m_Marble_BonusCount.Add(4);
		

		////=================================
		Add_Device_Price( 0);//Standard   
		// Devices follow the same pairing as marbles: 33 price and bonus pairs, indices 0 to 32,
		// matching the Device_<n>_Buy numbers used by the device checks.
		m_Device_BonusCount.Add(1);		
		Add_Device_Price( 0);//BluesBrawls 
		m_Device_BonusCount.Add(3);		
		Add_Device_Price( 3000);//Oilspill 
		m_Device_BonusCount.Add(3);		
		Add_Device_Price( 2000);//Ghost     
		m_Device_BonusCount.Add(2);		
		Add_Device_Price( 99999999);//Bstar       
		m_Device_BonusCount.Add(4);		
		Add_Device_Price( 2500);	//GhostTri	    
		m_Device_BonusCount.Add(3);		
		Add_Device_Price( 10000);	//Beam		    
		m_Device_BonusCount.Add(7);		
		Add_Device_Price( 5000);	//BeamX2	    
		m_Device_BonusCount.Add(3);		
		Add_Device_Price( 8000);	//BeamDown	    
		m_Device_BonusCount.Add(5);		
		Add_Device_Price( 12000);	//BeamZigZag    
		m_Device_BonusCount.Add(8);		
		Add_Device_Price( 99999999);//BeamDouble    
		m_Device_BonusCount.Add(5);		
		Add_Device_Price( 10000);	//BeamUpDown    
		m_Device_BonusCount.Add(7);		
		Add_Device_Price( 20000);	//BeamChange    
		m_Device_BonusCount.Add(12);		
		Add_Device_Price( 25000);	//BeamCross	    
		m_Device_BonusCount.Add(15);		
		Add_Device_Price(6000);	//BeamDisa	    
		m_Device_BonusCount.Add(4);		
		Add_Device_Price( 20000);	//BeamTrp        
		m_Device_BonusCount.Add(12);		
		Add_Device_Price( 28000);	//BeamMagnet     
		m_Device_BonusCount.Add(17);		
		Add_Device_Price( 99999999);//BgirdHit       
		m_Device_BonusCount.Add(2);		
		Add_Device_Price( 15000);	//DarkHole	    
		m_Device_BonusCount.Add(10);		
		Add_Device_Price( 8000);	//Jeomdo		    
		m_Device_BonusCount.Add(6);		
		Add_Device_Price( 20000);	//FallPin	    
		m_Device_BonusCount.Add(12);		
		Add_Device_Price( 6000);	//Pin		    
		m_Device_BonusCount.Add(4);		
		Add_Device_Price(5000);	//Magnet		    
		m_Device_BonusCount.Add(4);		
		Add_Device_Price( 99999999);//MagnetFall    
		m_Device_BonusCount.Add(15);		
		Add_Device_Price( 8000);	//RandomHit      
		m_Device_BonusCount.Add(6);		
		Add_Device_Price(7000);	//Parallel		    
		m_Device_BonusCount.Add(6);		
		Add_Device_Price(3000);	//Rush		        
		m_Device_BonusCount.Add(2);		
		Add_Device_Price(1000);	//SilpperT		    
		m_Device_BonusCount.Add(1);		
		Add_Device_Price( 4000);	//Slppery		    
		m_Device_BonusCount.Add(3);		
		Add_Device_Price( 5000);	//Soap		    
		m_Device_BonusCount.Add(4);		
		Add_Device_Price( 3000);	//Bottle	        
		m_Device_BonusCount.Add(3);		
		Add_Device_Price( 5000);	//WallBrust	    
		m_Device_BonusCount.Add(4);		
		Add_Device_Price( 4000);	//Wormhole       
		m_Device_BonusCount.Add(3);



		// Six banana, six bomb and five beam prices. These counts must match the id ranges
		// 1001-1006, 1101-1106 and 1201-1205 in the item checks, or those checks index past the
		// end of a list.
		Add_Banana_Price(10000);   
		Add_Banana_Price(15000);   
		Add_Banana_Price(15000);		
		Add_Banana_Price(15000);		
		Add_Banana_Price(20000);		
		Add_Banana_Price(5000);
		Add_Bomb_Price	(10000);   
		Add_Bomb_Price	(15000);   
		Add_Bomb_Price	(15000);		
		Add_Bomb_Price	(15000);		
		Add_Bomb_Price	(20000);		
		Add_Bomb_Price	(5000);
		Add_Beam_Price	(10000);
		Add_Beam_Price	(10000);
		Add_Beam_Price	(15000);
		Add_Beam_Price	(15000);
		Add_Beam_Price	(20000);


		///Free Gem
		bool _bFreeGem = false;

		// A missing FreeGemCount key (null) and a stored 0 both count as no free gems left.
		// int.Parse throws on a stored value that is not a number.
		string _FreeGemCountStr = DataManager.Shard.Load_Data("FreeGemCount");
		if( _FreeGemCountStr == null)
		{
			_bFreeGem = true;
		}
		else
		{
			if( int.Parse(_FreeGemCountStr) == 0)
				_bFreeGem = true;
		}

		


		// With no free gems left, FreeGemTime holds a deadline as a DateTime tick count in string
		// form. If it is absent, it is set 12 hours ahead and nothing else happens on this start.
		if( _bFreeGem == true )
		{
			string _FreeGemTimeStr = DataManager.Shard.Load_Data("FreeGemTime");
			if( _FreeGemTimeStr == null)
			{
				DataManager.Shard.Save_Data("FreeGemTime", System.DateTime.Now.AddHours(12).Ticks.ToString());
			}
			else
			{

				long m_Time = 0;
				long _ItemBox_Time = 0;

				// Ticks are 100-nanosecond units, so multiplying by 0.0000001 and casting gives
				// whole seconds. The difference is the number of seconds left until the deadline.
				// Example: a deadline stored 12 hours ahead gives about 43200 right after saving.
				m_Time = (long)(long.Parse(_FreeGemTimeStr) * 0.0000001);
				long _calc = (long)(System.DateTime.Now.Ticks * 0.0000001);
				_ItemBox_Time = m_Time - _calc; 
		
				// Once the deadline is reached or passed, FreeGemCount is stored as "3", which
				// Get_IsCheck_FreeGem then reports as available.
				if( _ItemBox_Time <= 0  )
				{		
					//save
					DataManager.Shard.Save_Data("FreeGemCount", "3");
				}
			}
			
		}


	}

	/// <summary>
	/// Coroutine that, once started, wakes every second and computes the seconds left until the
	/// ItemBox_Time deadline. It uses the same tick-to-second conversion as the free-gem check in
	/// Start.
	/// </summary>
	IEnumerator TimeLoop()
	{
		while( true )
		{
			yield return new WaitForSeconds(1.0f);
			
			// long.Parse throws on null, so ItemBox_Time must already be stored before this loop
			// reaches its first parse, one second after it starts.
			string _ItemBox_TimeString = m_DataManager.Load_Data("ItemBox_Time");
			
			long m_Time = 0;
			long _ItemBox_Time = 0;
			
			m_Time = (long)(long.Parse(_ItemBox_TimeString) * 0.0000001);
			long _calc = (long)(System.DateTime.Now.Ticks * 0.0000001);
			_ItemBox_Time = m_Time - _calc; 
			
			if( _ItemBox_Time <= 0  )
			{
			}
			
		}
		
	}	

	/// <summary>
	/// Appends one level price to the list selected by _eUpGradeType. Calls for a given type must
	/// come in level order, because the position in the list is the level.
	/// </summary>
	private void Add_UpGrade_Price( COMMON.eUpGradeType _eUpGradeType, int _price)
	{
		COMMON.st_UpGrade_Price m_UpGrade;
		m_UpGrade = new COMMON.st_UpGrade_Price();

		m_UpGrade.m_Price			= _price;

		if( _eUpGradeType == COMMON.eUpGradeType.eUpGrade_MaxCount)
		{
			m_UpGrade_MaxCount_List.Add( m_UpGrade );
		}
		else if( _eUpGradeType == COMMON.eUpGradeType.eUpGrade_MaxCollision )
		{
			m_UpGrade_MaxCollision_List.Add( m_UpGrade );
		}
		else if( _eUpGradeType == COMMON.eUpGradeType.eUpGrade_GageSpeed )
		{
			m_UpGrade_GageSpeed_List.Add( m_UpGrade );
		}
		else if( _eUpGradeType == COMMON.eUpGradeType.eUpGrade_Ball_Appear )
		{
			m_UpGrade_Ball_Appear_List.Add( m_UpGrade );
		}
		else if( _eUpGradeType == COMMON.eUpGradeType.eUpGrade_Gem_Appear )
		{			
			m_UpGrade_Gem_Appear_List.Add( m_UpGrade );
		}
		else if( _eUpGradeType == COMMON.eUpGradeType.eUpGrade_BombBlock_Appear )
		{
			m_UpGrade_BombBlock_Appear_List.Add( m_UpGrade );
		}	
		else if( _eUpGradeType == COMMON.eUpGradeType.eUpGrade_Banana_Appear )
		{
			m_UpGrade_Banana_Appear_List.Add( m_UpGrade );
		}	
		else if( _eUpGradeType == COMMON.eUpGradeType.eUpGrade_Pig_Appear )
		{
			m_UpGrade_Pig_Appear_List.Add( m_UpGrade );
		}
		else if( _eUpGradeType == COMMON.eUpGradeType.eUpGrade_Fever_Appear )
		{			
			m_UpGrade_Fever_Appear_List.Add( m_UpGrade );
		}
	}

	/// <summary>
	/// Appends one marble price. Its list position, not any field, identifies the ball, so call
	/// order defines the ball numbering.
	/// </summary>
	private void Add_Ball_Price( int _price )
	{
		COMMON.st_Marble_Price m_MarblePrice;
		m_MarblePrice = new COMMON.st_Marble_Price();
		m_MarblePrice.m_Price = _price;

		m_MarblePrice_List.Add( m_MarblePrice );
	}

	/// <summary>
	/// Same as Add_Ball_Price, for the device table.
	/// </summary>
	private void Add_Device_Price( int _price )
	{
		COMMON.st_Device_Price m_DevicePrice;
		m_DevicePrice = new COMMON.st_Device_Price();
		m_DevicePrice.m_Price = _price;
		
		m_DevicePrice_List.Add( m_DevicePrice );
	}


	/// <summary>
	/// The banana, bomb and beam helpers all reuse st_Device_Price and differ only in the list they
	/// append to.
	/// </summary>
	private void Add_Banana_Price( int _price)
	{
		COMMON.st_Device_Price m_DevicePrice;
		m_DevicePrice = new COMMON.st_Device_Price();
		m_DevicePrice.m_Price = _price;
		
		m_BananaPrice_List.Add( m_DevicePrice );

	}

	private void Add_Bomb_Price( int _price)
	{
		COMMON.st_Device_Price m_DevicePrice;
		m_DevicePrice = new COMMON.st_Device_Price();
		m_DevicePrice.m_Price = _price;		
		m_BombPrice_List.Add( m_DevicePrice );		
	}
	
	
	private void Add_Beam_Price( int _price)
	{
		COMMON.st_Device_Price m_DevicePrice;
		m_DevicePrice = new COMMON.st_Device_Price();
		m_DevicePrice.m_Price = _price;		
		m_BeamPrice_List.Add( m_DevicePrice );		
	}
	//==================================================================
	//==================================================================
	public bool Get_IsCheck_Ball_Price()
	{		
		// Lazily takes DataManager.Shard when Start has not cached it yet.
		if( m_DataManager == null )
		{
			m_DataManager = DataManager.Shard;
		}

		
		int _MyGem = 0;
		// A missing MyGem key means 0 gems. A stored value that int.Parse cannot read makes this
		// and every other check throw FormatException.
		string _MyGem_Load = m_DataManager.Load_Data("MyGem");
		if( _MyGem_Load != null )
		{
			_MyGem	= int.Parse( _MyGem_Load);
		}
		
		// Checks balls 1 to 32 and skips index 0. Any stored value under Marble_<n>_Buy, whatever
		// its content, marks that ball as bought. Returns true at the first unbought ball the gems
		// cover. Example: with 800 gems and ball 2 (price 500) unbought, it returns true on that
		// ball.
		for( int q = 1; q <= 32; q++)
		{
			string _LoadIndex =m_DataManager.Load_Data("Marble_" + q.ToString() + "_Buy");
			if( _LoadIndex == null)
			{					
				if( _MyGem >= m_MarblePrice_List[ q].m_Price )
				{
					return true;
				}				
			}
			
		}
		
		
		return false;
	}

	/// <summary>
	/// Single-ball version: the enum's int value is both the key number and the list index, so
	/// values outside 0 to 32 throw from the list indexer. Example: a ball type of value 3 reads
	/// Marble_3_Buy and price 800, and a bought ball always gives false.
	/// </summary>
	public bool Get_IsCheck_BallType_Price(COMMON.eBallType _ballType)
	{		
		if( m_DataManager == null )
		{
			m_DataManager = DataManager.Shard;
		}
		
		
		int _MyGem = 0;
		string _MyGem_Load = m_DataManager.Load_Data("MyGem");
		if( _MyGem_Load != null )
		{
			_MyGem	= int.Parse( _MyGem_Load);
		}
		

		string _LoadIndex =m_DataManager.Load_Data("Marble_" + ((int)_ballType).ToString()+ "_Buy");
		if( _LoadIndex == null)
		{					
			if( _MyGem >= m_MarblePrice_List[ (int)_ballType].m_Price )
			{
				return true;
			}				
		}
		
			
		
		
		return false;
	}

	/// <summary>
	/// Device counterpart of Get_IsCheck_Ball_Price: walks devices 1 to 32 with
	/// Device_&lt;n&gt;_Buy keys and returns true at the first unbought device the gems cover.
	/// </summary>
	public bool Get_IsCheck_Device_Price()
	{		
		if( m_DataManager == null )
		{
			m_DataManager = DataManager.Shard;
		}

		
		int _MyGem = 0;
		string _MyGem_Load = m_DataManager.Load_Data("MyGem");
		if( _MyGem_Load != null )
		{
			_MyGem	= int.Parse( _MyGem_Load);
		}
		
		for( int q = 1; q <= 32; q++)
		{
			string _LoadIndex =m_DataManager.Load_Data("Device_" + q.ToString() + "_Buy");
			if( _LoadIndex == null)
			{					
				if( _MyGem >= m_DevicePrice_List[ q].m_Price )
				{
					return true;
				}				
			}
			
		}
		
		
		return false;
	}


	/// <summary>
	/// Single-device test: the enum value selects both the Device_&lt;n&gt;_Buy key and the price
	/// index, so it must lie within 0 to 32.
	/// </summary>
	public bool Get_IsCheck_DeviceType_Price(COMMON.eDeviceType _deviceType)
	{		
		if( m_DataManager == null )
		{
			m_DataManager = DataManager.Shard;
		}
		
		
		int _MyGem = 0;
		string _MyGem_Load = m_DataManager.Load_Data("MyGem");
		if( _MyGem_Load != null )
		{
			_MyGem	= int.Parse( _MyGem_Load);
		}
		

		string _LoadIndex =m_DataManager.Load_Data("Device_" + ((int)_deviceType).ToString()+ "_Buy");
		if( _LoadIndex == null)
		{					
			if( _MyGem >= m_DevicePrice_List[ (int)_deviceType].m_Price )
			{
				return true;
			}				
		}
		
		
		return false;
	}
	
	/// <summary>
	/// Returns true if any of the nine upgrades has a next level the gems cover. Upgrades are
	/// checked in a fixed order, and it stops at the first hit without reading the rest.
	/// </summary>
	public bool Get_IsCheck_UpGrade_Price()
	{
		if( m_DataManager == null )
		{
			m_DataManager = DataManager.Shard;
		}

		///MyGem
		int _MyGem = 0;
		string _MyGem_Load = m_DataManager.Load_Data("MyGem");
		if( _MyGem_Load != null )
		{
			_MyGem	= int.Parse( _MyGem_Load);
		}

		///MaxCount
		string _MaxCount_Load = m_DataManager.Load_Data("UpGrade_MaxCount");
		// A missing level key counts as level 0. A stored level of 10 or more means all ten levels
		// are bought, and the upgrade is skipped instead of indexing past the list. Example: level
		// 3 with 1000 gems compares against 800 and returns true.
		int _MaxCountUpGrade = 0;
		if( _MaxCount_Load != null )
		{
			_MaxCountUpGrade = int.Parse(_MaxCount_Load);
		}
		if( _MaxCountUpGrade < 10)
		{
			if( _MyGem >= m_UpGrade_MaxCount_List[_MaxCountUpGrade].m_Price )
				return true;
		}

		///UpGrade_MaxCollision
		string _MaxCollision_Load = m_DataManager.Load_Data("UpGrade_MaxCollision");
		int _MaxCollisionUpGrade = 0;
		if( _MaxCollision_Load != null )
		{
			_MaxCollisionUpGrade = int.Parse(_MaxCollision_Load);
		}
		if( _MaxCollisionUpGrade < 10)
		{
			if( _MyGem >= m_UpGrade_MaxCollision_List[_MaxCollisionUpGrade].m_Price )
				return true;
		}

		///UpGrade_GageSpeed
		string _GageSpeed_Load = m_DataManager.Load_Data("UpGrade_GageSpeed");
		int _GageSpeedUpGrade = 0;
		if( _GageSpeed_Load != null )
		{
			_GageSpeedUpGrade = int.Parse(_GageSpeed_Load);
		}
		if( _GageSpeedUpGrade < 10)
		{
			if( _MyGem >= m_UpGrade_GageSpeed_List[_GageSpeedUpGrade].m_Price )
				return true;
		}

		
		///UpGrade_Ball_Appear
		string _Ball_Appear_Load = m_DataManager.Load_Data("UpGrade_Ball_Appear");
		int _Ball_AppearUpGrade = 0;
		if( _Ball_Appear_Load != null )
		{
			_Ball_AppearUpGrade = int.Parse(_Ball_Appear_Load);
		}
		if( _Ball_AppearUpGrade < 10)
		{
			if( _MyGem >= m_UpGrade_Ball_Appear_List[_Ball_AppearUpGrade].m_Price )
				return true;
		}

		///UpGrade_Gem_Appear_List
		string _Gem_Appear_Load = m_DataManager.Load_Data("UpGrade_Gem_Appear");
		int _Gem_AppearUpGrade = 0;
		if( _Gem_Appear_Load != null )
		{
			_Gem_AppearUpGrade = int.Parse(_Gem_Appear_Load);
		}
		if( _Gem_AppearUpGrade < 10)
		{
			if( _MyGem >= m_UpGrade_Gem_Appear_List[_Gem_AppearUpGrade].m_Price )
				return true;
		}

		///UpGrade_BombBlock_Appear_List
		string _BombBlock_Appear_Load = m_DataManager.Load_Data("UpGrade_BombBlock_Appear");
		int _BombBlock_AppearUpGrade = 0;
		if( _BombBlock_Appear_Load != null )
		{
			_BombBlock_AppearUpGrade = int.Parse(_BombBlock_Appear_Load);
		}
		if( _BombBlock_AppearUpGrade < 10)
		{
			if( _MyGem >= m_UpGrade_BombBlock_Appear_List[_BombBlock_AppearUpGrade].m_Price )
				return true;
		}

		///UpGrade_Banana_Appear_List
		string _Banana_Appear_Load = m_DataManager.Load_Data("UpGrade_Banana_Appear");
		int _Banana_AppearUpGrade = 0;
		if( _Banana_Appear_Load != null )
		{
			_Banana_AppearUpGrade = int.Parse(_Banana_Appear_Load);
		}
		if( _Banana_AppearUpGrade < 10)
		{
			if( _MyGem >= m_UpGrade_Banana_Appear_List[_Banana_AppearUpGrade].m_Price )
				return true;
		}


		///UpGrade_Pig_Appear_List
		string _Pig_Appear_Load = m_DataManager.Load_Data("UpGrade_Pig_Appear");
		int _Pig_AppearUpGrade = 0;
		if( _Pig_Appear_Load != null )
		{
			_Pig_AppearUpGrade = int.Parse(_Pig_Appear_Load);
		}
		if( _Pig_AppearUpGrade < 10)
		{
			if( _MyGem >= m_UpGrade_Pig_Appear_List[_Pig_AppearUpGrade].m_Price )
				return true;
		}
		



		///UpGrade_Fever_Appear_List
		string _Fever_Appear_Load = m_DataManager.Load_Data("UpGrade_Fever_Appear");
		int _Fever_AppearUpGrade = 0;
		if( _Fever_Appear_Load != null )
		{
			_Fever_AppearUpGrade = int.Parse(_Fever_Appear_Load);
		}
		if( _Fever_AppearUpGrade < 10)
		{
			if( _MyGem >= m_UpGrade_Fever_Appear_List[_Fever_AppearUpGrade].m_Price )
				return true;
		}
		
		return false;
	}

	/// <summary>
	/// Each single-upgrade method from here repeats one block of Get_IsCheck_UpGrade_Price for its
	/// own key and list, with the same missing-key rule and the same limit of 10 levels.
	/// </summary>
	public bool Get_IsCheck_UpGrade_MaxCount_Price()
	{
		if( m_DataManager == null )
		{
			m_DataManager = DataManager.Shard;
		}
		
		///MyGem
		int _MyGem = 0;
		string _MyGem_Load = m_DataManager.Load_Data("MyGem");
		if( _MyGem_Load != null )
		{
			_MyGem	= int.Parse( _MyGem_Load);
		}
		
		///MaxCount
		string _MaxCount_Load = m_DataManager.Load_Data("UpGrade_MaxCount");
		int _MaxCountUpGrade = 0;
		if( _MaxCount_Load != null )
		{
			_MaxCountUpGrade = int.Parse(_MaxCount_Load);
		}
		if( _MaxCountUpGrade < 10)
		{
			if( _MyGem >= m_UpGrade_MaxCount_List[_MaxCountUpGrade].m_Price )
				return true;
		}
	
		return false;
	}

	public bool Get_IsCheck_UpGrade_MaxCollision_Price()
	{
		if( m_DataManager == null )
		{
			m_DataManager = DataManager.Shard;
		}
		
		///MyGem
		int _MyGem = 0;
		string _MyGem_Load = m_DataManager.Load_Data("MyGem");
		if( _MyGem_Load != null )
		{
			_MyGem	= int.Parse( _MyGem_Load);
		}
		
		
		///UpGrade_MaxCollision
		string _MaxCollision_Load = m_DataManager.Load_Data("UpGrade_MaxCollision");
		int _MaxCollisionUpGrade = 0;
		if( _MaxCollision_Load != null )
		{
			_MaxCollisionUpGrade = int.Parse(_MaxCollision_Load);
		}
		if( _MaxCollisionUpGrade < 10)
		{
			if( _MyGem >= m_UpGrade_MaxCollision_List[_MaxCollisionUpGrade].m_Price )
				return true;
		}		
		
		return false;
	}

	public bool Get_IsCheck_UpGrade_GageSpeed_Price()
	{
		if( m_DataManager == null )
		{
			m_DataManager = DataManager.Shard;
		}

		///MyGem
		int _MyGem = 0;
		string _MyGem_Load = m_DataManager.Load_Data("MyGem");
		if( _MyGem_Load != null )
		{
			_MyGem	= int.Parse( _MyGem_Load);
		}


		///UpGrade_GageSpeed
		string _GageSpeed_Load = m_DataManager.Load_Data("UpGrade_GageSpeed");
		int _GageSpeedUpGrade = 0;
		if( _GageSpeed_Load != null )
		{
			_GageSpeedUpGrade = int.Parse(_GageSpeed_Load);
		}
		if( _GageSpeedUpGrade < 10)
		{
			if( _MyGem >= m_UpGrade_GageSpeed_List[_GageSpeedUpGrade].m_Price )
				return true;
		}

		return false;
	}	

	public bool Get_IsCheck_UpGrade_Ball_Appear_Price()
	{
		if( m_DataManager == null )
		{
			m_DataManager = DataManager.Shard;
		}

		///MyGem
		int _MyGem = 0;
		string _MyGem_Load = m_DataManager.Load_Data("MyGem");
		if( _MyGem_Load != null )
		{
			_MyGem	= int.Parse( _MyGem_Load);
		}


		
		///UpGrade_Ball_Appear_List
		string _Ball_Appear_Load = m_DataManager.Load_Data("UpGrade_Ball_Appear");
		int _Ball_AppearUpGrade = 0;
		if( _Ball_Appear_Load != null )
		{
			_Ball_AppearUpGrade = int.Parse(_Ball_Appear_Load);
		}
		if( _Ball_AppearUpGrade < 10)
		{
			if( _MyGem >= m_UpGrade_Ball_Appear_List[_Ball_AppearUpGrade].m_Price )
				return true;
		}

		

		return false;
	}

	public bool Get_IsCheck_UpGrade_Gem_Appear_Price()
	{
		if( m_DataManager == null )
		{
			m_DataManager = DataManager.Shard;
		}

		///MyGem
		int _MyGem = 0;
		string _MyGem_Load = m_DataManager.Load_Data("MyGem");
		if( _MyGem_Load != null )
		{
			_MyGem	= int.Parse( _MyGem_Load);
		}

		
		///UpGrade_Gem_Appear_List
		string _Ball_Appear_Load = m_DataManager.Load_Data("UpGrade_Gem_Appear");
		int _Ball_AppearUpGrade = 0;
		if( _Ball_Appear_Load != null )
		{
			_Ball_AppearUpGrade = int.Parse(_Ball_Appear_Load);
		}
		if( _Ball_AppearUpGrade < 10)
		{
			// Compares against the gem-appearance list, using the level read from the
			// UpGrade_Gem_Appear key.
			if( _MyGem >= m_UpGrade_Gem_Appear_List[_Ball_AppearUpGrade].m_Price )
				return true;
		}


		return false;
	}

	public bool Get_IsCheck_UpGrade_BombBlock_Appear_Price()
	{
		if( m_DataManager == null )
		{
			m_DataManager = DataManager.Shard;
		}

		///MyGem
		int _MyGem = 0;
		string _MyGem_Load = m_DataManager.Load_Data("MyGem");
		if( _MyGem_Load != null )
		{
			_MyGem	= int.Parse( _MyGem_Load);
		}

		
		//UpGrade_BombBlock_Appear
		string _BombBlock_Appear_Load = m_DataManager.Load_Data("UpGrade_BombBlock_Appear");
		int _BombBlock_AppearUpGrade = 0;
		if( _BombBlock_Appear_Load != null )
		{
			_BombBlock_AppearUpGrade = int.Parse(_BombBlock_Appear_Load);
		}
		if( _BombBlock_AppearUpGrade < 10)
		{
			if( _MyGem >= m_UpGrade_BombBlock_Appear_List[_BombBlock_AppearUpGrade].m_Price )
				return true;
		}

		return false;
	}


	public bool Get_IsCheck_UpGrade_Banana_Appear_Price()
	{
		if( m_DataManager == null )
		{
			m_DataManager = DataManager.Shard;
		}

		///MyGem
		int _MyGem = 0;
		string _MyGem_Load = m_DataManager.Load_Data("MyGem");
		if( _MyGem_Load != null )
		{
			_MyGem	= int.Parse( _MyGem_Load);
		}


		///UpGrade_Banana_Appear_List
		string _Banana_Appear_Load = m_DataManager.Load_Data("UpGrade_Banana_Appear");
		int _Banana_AppearUpGrade = 0;
		if( _Banana_Appear_Load != null )
		{
			_Banana_AppearUpGrade = int.Parse(_Banana_Appear_Load);
		}
		if( _Banana_AppearUpGrade < 10)
		{
			if( _MyGem >= m_UpGrade_Banana_Appear_List[_Banana_AppearUpGrade].m_Price )
				return true;
		}


		
		return false;
	}

	public bool Get_IsCheck_UpGrade_Pig_Appear_Price()
	{
		if( m_DataManager == null )
		{
			m_DataManager = DataManager.Shard;
		}

		///MyGem
		int _MyGem = 0;
		string _MyGem_Load = m_DataManager.Load_Data("MyGem");
		if( _MyGem_Load != null )
		{
			_MyGem	= int.Parse( _MyGem_Load);
		}


		///UpGrade_Pig_Appear_List
		string _Pig_Appear_Load = m_DataManager.Load_Data("UpGrade_Pig_Appear");
		int _Pig_AppearUpGrade = 0;
		if( _Pig_Appear_Load != null )
		{
			_Pig_AppearUpGrade = int.Parse(_Pig_Appear_Load);
		}
		if( _Pig_AppearUpGrade < 10)
		{
			if( _MyGem >= m_UpGrade_Pig_Appear_List[_Pig_AppearUpGrade].m_Price )
				return true;
		}
		
		return false;
	}

	public bool Get_IsCheck_UpGrade_Fever_Appear_Price()
	{
		if( m_DataManager == null )
		{
			m_DataManager = DataManager.Shard;
		}

		///MyGem
		int _MyGem = 0;
		string _MyGem_Load = m_DataManager.Load_Data("MyGem");
		if( _MyGem_Load != null )
		{
			_MyGem	= int.Parse( _MyGem_Load);
		}

		
		///UpGrade_Fever_Appear_List
		string _Fever_Appear_Load = m_DataManager.Load_Data("UpGrade_Fever_Appear");
		int _Fever_AppearUpGrade = 0;
		if( _Fever_Appear_Load != null )
		{
			_Fever_AppearUpGrade = int.Parse(_Fever_Appear_Load);
		}
		if( _Fever_AppearUpGrade < 10)
		{
			if( _MyGem >= m_UpGrade_Fever_Appear_List[_Fever_AppearUpGrade].m_Price )
				return true;
		}
		
		return false;
	}


	/// <summary>
	/// Scans the three item ranges in order (banana, bomb, then beam) and returns true at the first
	/// unbought item the gems cover. Subtracting the range base and then 1 maps each id to a list
	/// index, so 1001 reads index 0 and 1106 reads index 5.
	/// </summary>
	public bool Get_IsCheck_Item_Price()
	{
		if( m_DataManager == null )
		{
			m_DataManager = DataManager.Shard;
		}
		
		
		int _MyGem = 0;
		string _MyGem_Load = m_DataManager.Load_Data("MyGem");
		if( _MyGem_Load != null )
		{
			_MyGem	= int.Parse( _MyGem_Load);
		}
		
		for( int q = 1001; q <= 1006; q++)
		{
			// Item purchase flags use keys such as Item_1001_Buy. As with balls, any stored value
			// marks the item as bought.
			string _LoadIndex =m_DataManager.Load_Data("Item_" + q.ToString() + "_Buy");
			if( _LoadIndex == null)
			{					
				if( _MyGem >= m_BananaPrice_List[ q-1000-1].m_Price )
				{
					return true;
				}				
			}
		
		}
		
		for( int q = 1101; q <= 1106; q++)
		{
			string _LoadIndex =m_DataManager.Load_Data("Item_" + q.ToString() + "_Buy");			
			if( _LoadIndex == null)
			{					
				if( _MyGem >= m_BombPrice_List[ q-1100-1].m_Price )
				{
					return true;
				}				
			}
		}
		
		for( int q = 1201; q <= 1205; q++)
		{
			string _LoadIndex =m_DataManager.Load_Data("Item_" + q.ToString() + "_Buy");
			if( _LoadIndex == null)
			{					
				if( _MyGem >= m_BeamPrice_List[ q-1200-1].m_Price )
				{
					return true;
				}				
			}
		}
		return false;
	}

	/// <summary>
	/// Tests one item id passed as an eBallType value. The three ranges do not overlap, so at most
	/// one block runs; a value outside all of them returns false without reading any flag. Example:
	/// 1102 reads Item_1102_Buy and m_BombPrice_List[1], which is 15000.
	/// </summary>
	public bool Get_IsCheck_ItemType_Price( COMMON.eBallType _BallType)
	{
		if( m_DataManager == null )
		{
			m_DataManager = DataManager.Shard;
		}
		
		
		int _MyGem = 0;
		string _MyGem_Load = m_DataManager.Load_Data("MyGem");
		if( _MyGem_Load != null )
		{
			_MyGem	= int.Parse( _MyGem_Load);
		}
		
		if( (int)_BallType >= 1001 && (int)_BallType <= 1006 )
		{
			string _LoadIndex =m_DataManager.Load_Data("Item_" + ((int)_BallType).ToString() + "_Buy");
			if( _LoadIndex == null)
			{					
				if( _MyGem >= m_BananaPrice_List[ (int)(_BallType)-1000-1].m_Price )
				{
					return true;
				}				
			}	
		}
		
		if( (int)_BallType >= 1101 && (int)_BallType <= 1106 )
		{
			string _LoadIndex =m_DataManager.Load_Data("Item_" + ((int)_BallType).ToString() + "_Buy");			
			if( _LoadIndex == null)
			{					
				if( _MyGem >= m_BombPrice_List[ (int)(_BallType)-1100-1].m_Price )
				{
					return true;
				}				
			}
		}
		
		if( (int)_BallType >= 1201 && (int)_BallType <= 1205)
		{
			string _LoadIndex =m_DataManager.Load_Data("Item_" + ((int)_BallType).ToString() + "_Buy");
			if( _LoadIndex == null)
			{					
				if( _MyGem >= m_BeamPrice_List[ (int)(_BallType) -1200-1].m_Price )
				{
					return true;
				}				
			}
		}
		
		return false;
	}
	//==============================================================
	public bool Get_IsCheck_FreeGem()
	{
		// True only when FreeGemCount is stored and above 0. A missing key gives false here, while
		// Start treats that same missing key as the cue to run the 12-hour timer. This method
		// reads DataManager.Shard directly rather than the cached field.
		string _FreeGemCountStr = DataManager.Shard.Load_Data("FreeGemCount");
		if( _FreeGemCountStr != null)
		{
			int _GemCount = int.Parse(_FreeGemCountStr);
			if( _GemCount > 0)
			{
				return true;
			}		
		}
		return false;
	}
}
