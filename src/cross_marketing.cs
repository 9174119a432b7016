using UnityEngine;
using Parse;
using System;

/// <summary>
/// Binds this subclass to the Parse class of the same name, so that objects of that class come back
/// typed as cross_marketing.
/// </summary>
[ParseClassName("cross_marketing")]
public class cross_marketing : ParseObject{

	[ParseFieldName("image")]
	public string image{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("url")]
	public string url{
		get{
			return GetProperty<string>();
		}
		set{
			 SetProperty(value);
		}
	}

	[ParseFieldName("game_id")]
	public int game_id{
		// Reading an int or DateTime column that has no value has no null to return, so any check
		// for "unset" has to happen before this getter is read.
		get{
			return GetProperty<int>();
		}
		set{
			SetProperty(value);
		}
	}

	/// <summary>
	/// Holds a related games_id Parse object instead of a plain value. Its fields may need fetching
	/// before they can be read.
	/// </summary>
	[ParseFieldName("games_id")]
	public games_id games_id{
		get{
			return GetProperty<games_id>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("date_update_ios")]
	public DateTime date_update_ios{
		get{
			return GetProperty<DateTime>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("date_update_android")]
	public DateTime date_update_android{
		get{
			return GetProperty<DateTime>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("date_update_amazon")]
	public DateTime date_update_amazon{
		get{
			return GetProperty<DateTime>();
		}
		set{
			SetProperty(value);
		}
	}

	/// <summary>
	/// One priority per platform, stored as a plain int. The ordering rule that uses these values
	/// is not part of this class.
	/// </summary>
	[ParseFieldName("iOS_banner_priority")]
	public int iOS_banner_priority{
		get{
			return GetProperty<int>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("android_banner_priority")]
	public int android_banner_priority{
		get{
			return GetProperty<int>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("amazon_banner_priority")]
	public int amazon_banner_priority{
		get{
			return GetProperty<int>();
		}
		set{
			SetProperty(value);
		}
	}

	/// <summary>
	/// Android-specific image and link columns, kept beside the unsuffixed image and url columns.
	/// </summary>
	[ParseFieldName("image_android")]
	public string image_android{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("url_android")]
	public string url_android{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("top_image_android")]
	public string top_image_android{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("top_image_ios")]
	public string top_image_ios{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}
}
