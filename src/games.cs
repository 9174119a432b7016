using UnityEngine;
using Parse;
using System;

/// <summary>
/// Parse object for a games record, with a user id, a game id, a timestamp and device details. The
/// properties pass straight through GetProperty and SetProperty to the column named in each
/// attribute.
/// </summary>
[ParseClassName("games")]
public class games :ParseObject{

	[ParseFieldName("user_id")]
	public string user_id{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	/// <summary>
	/// Read as DateTime, so the column has to hold a date value.
	/// </summary>
	[ParseFieldName("time_stamp")]
	public DateTime time_stamp{
		get{
			return GetProperty<DateTime>();
		}
		set{
			SetProperty(value);
		}
	}


	[ParseFieldName("game_id")]
	public int game_id{
		get{
			return GetProperty<int>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("time_zone")]
	public string time_zone{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("os_version")]
	public string os_version{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("os")]
	public string os{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("media_source")]
	public string media_source{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	/// <summary>
	/// Kept as a string, not as a bool, so the column holds text.
	/// </summary>
	[ParseFieldName("cracked")]
	public string cracked{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}
}
