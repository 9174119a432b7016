/*
 * Defines a fixed table of album pages, each row holding a display name and a backslash-separated
 * resource path, and serves it through one shared instance. AlbumPages fills its Rows list in its
 * private constructor, and Instance hands out the single object held by the nested holder class.
 * Lookups turn a rowIds value, or a string parsed into one, into an integer position in Rows. This
 * only works while the enum order and the Add order in the constructor stay the same. Each row
 * answers column reads by position or by header name, and returns an empty string for anything it
 * does not know.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Google2u;
 
namespace Google2u
{
  [System.Serializable]
  public class AlbumPagesRow : IGoogle2uRow
  {
    /// <summary>
    /// The header_ i d_ name.
    /// </summary>
    public const string HEADER_ID_Name = "Name";
   
    /// <summary>
    /// The header_ i d_ resource.
    /// </summary>
    public const string HEADER_ID_Resource = "Resource";

    /// <summary>
    /// Row values as loaded, with surrounding whitespace removed by the constructor.
    /// </summary>
    public string _Name;
    public string _Resource;
    
    /// <summary>
    /// Initializes a new instance of the <see cref="AlbumPagesRow"/> class.
    /// </summary>
    /// <param name='__Id'>
    /// Index                                                                where the old inspector utilizes the IGoogle2uRow's classes\bundles for editing
    /// after ScriptableObjects where implemented other indexers are used
    /// __Id     _    Row Id
    /// __Name     _   Name
    /// __Resource     _   Resource
    /// </param>
    public AlbumPagesRow( string __Id ,string __Name ,string __Resource  )
    {
      // __Id is not stored, since rows are found by list position. A null argument would throw at
      // Trim.
      _Name = __Name.Trim();
      _Resource = __Resource.Trim();
    }
    #region IEnumerable implementation
    /// <summary>
    /// Must equal the number of cases handled in GetStringDataByIndex, so that index 0 to Length-1
    /// each yields a column.
    /// </summary>
    public int Length
    {
      get
      {
        return 2;
      }      
    }

    public string this[int i]
    {
      get
      {
        return GetStringDataByIndex(i);
      }
    }
    #endregion

    /// <summary>
    /// Index 0 gives _Name and 1 gives _Resource. Any other index, negative included, returns an
    /// empty string rather than throwing.
    /// </summary>
    public string GetStringDataByIndex(int index)
    {
      string RetVal = string.Empty;
      
      switch (index)
      {
        case 0:
          RetVal = _Name;
          break;
        case 1:
          RetVal = _Resource;
          break;
        default:
          break;
      }
      return RetVal;
    }
    
    /// <summary>
    /// The column id must match a header constant exactly, case included. For example "name"
    /// returns an empty string, while "Name" returns _Name.
    /// </summary>
    public  string GetStringData(string colID)
    {
      string RetVal = string.Empty;
      
      switch (colID)
      {
        case HEADER_ID_Name:
          RetVal = _Name;
          break;
        case HEADER_ID_Resource:
          RetVal = _Resource;
          break;
        default:
          break;
      }
      return RetVal;
    }
    
    /// <summary>
    /// For the Beach row this yields "{Name : Beach} {Resource :
    /// bg_items\Sticker_beach\Sticker_beach bg-01} " with a trailing space.
    /// </summary>
    public override string ToString ()
    {
      string RetVal = string.Empty;
      RetVal += "{"+HEADER_ID_Name + " : " + _Name +"} " ;
      RetVal += "{"+HEADER_ID_Resource + " : " + _Resource +"} " ; 
      
      return RetVal;
    }

  }
  
  public sealed class AlbumPages : IGoogle2uDB
  {
    /// <summary>
    /// Each member's numeric value is used directly as an index into Rows, so the members must stay
    /// in the same order as the Add calls in the constructor.
    /// </summary>
    public enum rowIds
    {
      ID_Beach, ID_Beauty, ID_Сinema, ID_Dance, ID_Daycare, ID_Fashion, ID_Firestation, ID_Garage, ID_Grandpa, ID_Haunted, ID_Home, ID_Hospital, ID_Hotel, ID_Museum, ID_Pet, ID_Police, ID_Preschool, ID_School, ID_Spa, ID_Store, ID_Wedding
    };

    /// <summary>
    /// Text names of the enum members in the same order.
    /// </summary>
    public string[] rowNames = { "ID_Beach", "ID_Beauty", "ID_Сinema", "ID_Dance", "ID_Daycare", "ID_Fashion", "ID_Firestation", "ID_Garage", "ID_Grandpa", "ID_Haunted", "ID_Home", "ID_Hospital", "ID_Hotel", "ID_Museum", "ID_Pet", "ID_Police", "ID_Preschool", "ID_School", "ID_Spa", "ID_Store", "ID_Wedding" };

    public List<AlbumPagesRow> Rows = new List<AlbumPagesRow>();

    /// <summary>
    /// Runs once, for the shared instance. Inserting or reordering an Add here shifts every later
    /// row away from its rowIds value.
    /// </summary>
    private AlbumPages()
    {
		Rows.Add(new AlbumPagesRow ("ID_Beach","Beach","bg_items\\Sticker_beach\\Sticker_beach bg-01"));
	Rows.Add(new AlbumPagesRow ("ID_Beauty","Beauty","bg_items\\Sticker_beauty\\Sticker_Beauty-bg"));
	Rows.Add(new AlbumPagesRow ("ID_Сinema","Cinema","bg_items\\Sticker_cinema\\Sticker_cinema-01"));
	Rows.Add(new AlbumPagesRow ("ID_Dance","Dance","bg_items\\Sticker_dance\\Sticker_dance-01"));
	Rows.Add(new AlbumPagesRow ("ID_Daycare","Daycare","bg_items\\Sticker_daycare\\Sticker_daycare- bg"));
	Rows.Add(new AlbumPagesRow ("ID_Fashion","Fashion","bg_items\\Sticker_fashion\\Sticker_fashion-01"));
	Rows.Add(new AlbumPagesRow ("ID_Firestation","Firestation","bg_items\\Sticker_firestation\\Sticker_firestation-01"));
	Rows.Add(new AlbumPagesRow ("ID_Garage","Garage","bg_items\\Sticker_garage\\Sticker_garage-01"));
	Rows.Add(new AlbumPagesRow ("ID_Grandpa","Grandpa","bg_items\\Sticker_grandpa\\Sticker_grandpa-01"));
	Rows.Add(new AlbumPagesRow ("ID_Haunted","Haunted","bg_items\\Sticker_haunted\\Sticker_haunted-01"));
	Rows.Add(new AlbumPagesRow ("ID_Home","Home","bg_items\\Sticker_home\\Sticker_home-01"));
	Rows.Add(new AlbumPagesRow ("ID_Hospital","Hospital","bg_items\\Sticker_hospital\\Sticker_hospital-01"));
	Rows.Add(new AlbumPagesRow ("ID_Hotel","Hotel","bg_items\\Sticker_hotel\\Sticker_hotel-01"));
	Rows.Add(new AlbumPagesRow ("ID_Museum","Museum","bg_items\\Sticker_museum\\Sticker_museum-01"));
	Rows.Add(new AlbumPagesRow ("ID_Pet","Pet","bg_items\\Sticker_pet\\Sticker_pet-01"));
	Rows.Add(new AlbumPagesRow ("ID_Police","Police","bg_items\\Sticker_police\\Sticker_police-01"));
	Rows.Add(new AlbumPagesRow ("ID_Preschool","Preschool","bg_items\\Sticker_preschool\\Sticker_preschool-01"));
	Rows.Add(new AlbumPagesRow ("ID_School","School","bg_items\\Sticker_school\\Sticker_school-01"));
	Rows.Add(new AlbumPagesRow ("ID_Spa","Spa","bg_items\\Sticker_spa\\Sticker_spa-01"));
	Rows.Add(new AlbumPagesRow ("ID_Store","Store","bg_items\\Sticker_store\\Sticker_store-01"));
	Rows.Add(new AlbumPagesRow ("ID_Wedding","Wedding","bg_items\\Sticker_wedding\\Sticker_wedding-01"));
  }
    
    /// <summary>
    /// Returns the same object on every call. It is built by the runtime's one-time static
    /// initialisation of the nested class.
    /// </summary>
    public static AlbumPages Instance
    {
      get
      {
        return NestedAlbumPages.instance;
      }
    }

    public IGoogle2uRow GetGenRow(string in_RowString)
    {
      IGoogle2uRow RetVal = null;

      try
      {
        // Enum.Parse also accepts numeric text, so "3" selects the Dance row. An unknown name,
        // null, or an out-of-range number such as "25" throws an ArgumentException subtype, which
        // is caught here and yields null.
        RetVal = (IGoogle2uRow)Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
      }
      catch (System.ArgumentException)
      {
        Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
      }

      return RetVal;
    }

    public IGoogle2uRow GetGenRow(rowIds in_RowID)
    {
      IGoogle2uRow RetVal = null;

      try
      {
        // The enum value is the list position, so ID_Dance becomes 3 and returns the Dance row.
        RetVal = (IGoogle2uRow)Rows[(int)in_RowID];
      }
      catch (System.Collections.Generic.KeyNotFoundException exception)
      {
        Debug.LogError(in_RowID + " not found: " + exception.Message);
      }

      return RetVal;
    }

    /// <summary>
    /// Same lookup as GetGenRow(rowIds), but returns the concrete row type so callers can read
    /// _Name and _Resource directly.
    /// </summary>
    public AlbumPagesRow GetRow(rowIds in_RowID)
    {
      AlbumPagesRow RetVal = null;

      try
      {
        RetVal = (AlbumPagesRow)Rows[(int)in_RowID];
      }
      catch (System.Collections.Generic.KeyNotFoundException exception)
      {
        Debug.LogError(in_RowID + " not found: " + exception.Message);
      }

      return RetVal;
    }

    /// <summary>
    /// String form of GetRow. Parsing and failure handling work as in GetGenRow(string), returning
    /// null after logging.
    /// </summary>
    public AlbumPagesRow GetRow(string in_RowString)
    {
      AlbumPagesRow RetVal = null;

      try
      {
        RetVal = (AlbumPagesRow)Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
      }
      catch (System.ArgumentException)
      {
        Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
      }

      return RetVal;
    }

    /// <summary>
    /// Holds the single instance so that it is created through this class's static field
    /// initialisation.
    /// </summary>
    private class NestedAlbumPages
    {
      internal static readonly AlbumPages instance = new AlbumPages();
    }
  }
}
