using UnityEngine;
using System.Collections;
using Parse;
using System.Collections.Generic;

/// <summary>
/// Parse object for one game's settings, covering store app ids, bundles, links, update prompts and
/// interstitial lists. Most settings come in separate iOS, Android, Amazon and Amazon paid columns.
/// Each property reads or writes the column named in its ParseFieldName attribute through
/// GetProperty and SetProperty, so renaming a property does not change the column it maps to.
/// </summary>
[ParseClassName("games_id")]
public class games_id :ParseObject {

	[ParseFieldName("url_scheme")]
	public string url_scheme{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("AppIDiOS")]
	public string AppIDiOS{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("AppIDAndroid")]
	public string AppIDAndroid{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	/// <summary>
	/// The same game_id column name also appears on the cross_marketing and games classes.
	/// </summary>
	[ParseFieldName("game_id")]
	public int game_id{
		get{
			return GetProperty<int>();
		}
		set{
			SetProperty(value);
		}
	}

	/// <summary>
	/// The version is read as a single float, so the column has to hold a number and not a dotted
	/// version string.
	/// </summary>
	[ParseFieldName("version_update")]
	public float version_update{
		get{
			return GetProperty<float>();
		}
		set{
			SetProperty(value);
		}
	}

	/// <summary>
	/// Update mode as an int code. What each code means is decided by whatever reads this value.
	/// </summary>
	[ParseFieldName("update_type")]
	public int update_type{
		get{
			return GetProperty<int>();
		}
		set{
			SetProperty(value);
		}
	}

	/// <summary>
	/// Text and image for an update prompt, with the captions for its two buttons in the next two
	/// fields.
	/// </summary>
	[ParseFieldName("update_message")]
	public string update_message{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("update_image")]
	public string update_image{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("yes_button")]
	public string yes_button{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("no_button")]
	public string no_button{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("ios_url")]
	public string ios_url{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	/// <summary>
	/// A list of strings read as IList&lt;string&gt;. The getter fails to convert if the column
	/// holds a different type.
	/// </summary>
	[ParseFieldName("Interstitials_iOS")]
	public IList<string> Interstitials_iOS{
		get{
			return GetProperty<IList<string>>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("android_url")]
	public string android_url{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("game_bundle")]
	public string game_bundle{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	//android

	[ParseFieldName("version_update_android")]
	public float version_update_android{
		get{
			return GetProperty<float>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("update_type_android")]
	public int update_type_android{
		get{
			return GetProperty<int>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("Interstitials_android")]
	public IList<string> Interstitials_android{
		get{
			return GetProperty<IList<string>>();
		}
		set{
			SetProperty(value);
		}
	}

	//amazon

	[ParseFieldName("AppIDAmazon")]
	public string AppIDAmazon{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("amazon_url")]
	public string amazon_url{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("amazon_bundle")]
	public string amazon_bundle{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}


	[ParseFieldName("version_update_amazon")]
	public float version_update_amazon{
		get{
			return GetProperty<float>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("update_type_amazon")]
	public int update_type_amazon{
		get{
			return GetProperty<int>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("Interstitials_amazon")]
	public IList<string> Interstitials_amazon{
		get{
			return GetProperty<IList<string>>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("Interstitials_amazon_paid")]
	public IList<string> Interstitials_amazon_paid{
		get{
			return GetProperty<IList<string>>();
		}
		set{
			SetProperty(value);
		}
	}

	/// <summary>
	/// A float like the other version fields, so the same numeric format applies.
	/// </summary>
	[ParseFieldName("version_update_amazon_paid")]
	public float version_update_amazon_paid{
		get{
			return GetProperty<float>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("update_type_amazon_paid")]
	public int update_type_amazon_paid{
		get{
			return GetProperty<int>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("amazon_bundle_paid")]
	public string amazon_bundle_paid{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	[ParseFieldName("amazon_url_paid")]
	public string amazon_url_paid{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}

	/// <summary>
	/// This field ends the Amazon paid set. Every platform field in this class has its own column
	/// name, so one platform's value can change without affecting another's.
	/// </summary>
	[ParseFieldName("AppIDAmazon_paid")]
	public string AppIDAmazon_paid{
		get{
			return GetProperty<string>();
		}
		set{
			SetProperty(value);
		}
	}
}
