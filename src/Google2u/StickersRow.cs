using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Google2u;
 
namespace Google2u
{
  /// <summary>
  /// One sticker, with album id, name, number, type, image and share picture all kept as trimmed
  /// strings. Number is not parsed into a number here.
  /// </summary>
  [System.Serializable]
  public class StickersRow : IGoogle2uRow
  {
    /// <summary>
    /// The header_ i d_ album id.
    /// </summary>
    public const string HEADER_ID_AlbumID = "AlbumId";
   
    /// <summary>
    /// The header_ i d_ name.
    /// </summary>
    public const string HEADER_ID_Name = "Name";
   
    /// <summary>
    /// The header_ i d_ number.
    /// </summary>
    public const string HEADER_ID_Number = "Number";
   
    /// <summary>
    /// The header_ i d_ type.
    /// </summary>
    public const string HEADER_ID_Type = "Type";
   
    /// <summary>
    /// The header_ i d_ resource.
    /// </summary>
    public const string HEADER_ID_Resource = "Resource";
   
    /// <summary>
    /// The header_ i d_ picture for share.
    /// </summary>
    public const string HEADER_ID_PictureForShare = "PictureForShare";

    public string _AlbumId;
    public string _Name;
    public string _Number;
    public string _Type;
    public string _Resource;
    public string _PictureForShare;
    
    /// <summary>
    /// Initializes a new instance of the <see cref="StickersRow"/> class.
    /// </summary>
    /// <param name='__Id'>
    /// Index                                                                where the old inspector utilizes the IGoogle2uRow's classes\bundles for editing
    /// after ScriptableObjects where implemented other indexers are used
    /// __Id     _    Row Id
    /// __AlbumId     _   AlbumId
    /// __Name     _   Name
    /// __Number     _   Number
    /// __Type     _   Type
    /// __Resource     _   Resource
    /// __PictureForShare     _   PictureForShare
    /// </param>
    public StickersRow( string __Id ,string __AlbumId ,string __Name ,string __Number ,string __Type ,string __Resource ,string __PictureForShare  )
    {
      // __Id is not stored. Every argument is trimmed, so each must be non-null or the constructor
      // throws. Inner spaces are kept.
      _AlbumId = __AlbumId.Trim();
      _Name = __Name.Trim();
      _Number = __Number.Trim();
      _Type = __Type.Trim();
      _Resource = __Resource.Trim();
      _PictureForShare = __PictureForShare.Trim();
    }
    #region IEnumerable implementation
    /// <summary>
    /// Counts the six columns served by GetStringDataByIndex. Keep it in step whenever a column is
    /// added or removed.
    /// </summary>
    public int Length
    {
      get
      {
        return 6;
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
    /// Column order: 0 AlbumId, 1 Name, 2 Number, 3 Type, 4 Resource, 5 PictureForShare. Any other
    /// index gives an empty string.
    /// </summary>
    public string GetStringDataByIndex(int index)
    {
      string RetVal = string.Empty;
      
      switch (index)
      {
        case 0:
          RetVal = _AlbumId;
          break;
        case 1:
          RetVal = _Name;
          break;
        case 2:
          RetVal = _Number;
          break;
        case 3:
          RetVal = _Type;
          break;
        case 4:
          RetVal = _Resource;
          break;
        case 5:
          RetVal = _PictureForShare;
          break;
        default:
          break;
      }
      return RetVal;
    }
    
    /// <summary>
    /// The constant is named HEADER_ID_AlbumID but its value is "AlbumId", and colID must match
    /// that value, case included. Unknown columns give an empty string.
    /// </summary>
    public  string GetStringData(string colID)
    {
      string RetVal = string.Empty;
      
      switch (colID)
      {
        case HEADER_ID_AlbumID:
          RetVal = _AlbumId;
          break;
        case HEADER_ID_Name:
          RetVal = _Name;
          break;
        case HEADER_ID_Number:
          RetVal = _Number;
          break;
        case HEADER_ID_Type:
          RetVal = _Type;
          break;
        case HEADER_ID_Resource:
          RetVal = _Resource;
          break;
        case HEADER_ID_PictureForShare:
          RetVal = _PictureForShare;
          break;
        default:
          break;
      }
      return RetVal;
    }
    
    /// <summary>
    /// Each column becomes "{Header : value} ", so the result always ends with a space.
    /// </summary>
    public override string ToString ()
    {
      string RetVal = string.Empty;
      RetVal += "{"+HEADER_ID_AlbumID + " : " + _AlbumId +"} " ;
      RetVal += "{"+HEADER_ID_Name + " : " + _Name +"} " ;
      RetVal += "{"+HEADER_ID_Number + " : " + _Number +"} " ;
      RetVal += "{"+HEADER_ID_Type + " : " + _Type +"} " ;
      RetVal += "{"+HEADER_ID_Resource + " : " + _Resource +"} " ;
      RetVal += "{"+HEADER_ID_PictureForShare + " : " + _PictureForShare +"} " ; 
      
      return RetVal;
    }

  }
}
