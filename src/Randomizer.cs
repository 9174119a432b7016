/*
 * Draws integers from an inclusive range in one of three ways: without repeats until the range is
 * used up (asked holds drawn values, _nrLeft the count left, and reset restores both), with
 * repeats, or only avoiding the previous value. A static helper shifts a float's decimals into an
 * integer.
 */
using System;
using System.Collections;
using System.Globalization;

using UnityEngine;

public class Randomizer  {

	private int min;
	private int max;
	private int _nrLeft;
	/// <summary>
	/// Sentinel meaning no number has been drawn yet; getSemi skips its repeat check while it holds
	/// this value.
	/// </summary>
	private int _lastNumber = -999999; 
	
	public ArrayList asked = new ArrayList();
	
	public Randomizer(int _min, int _max){
		min = _min;
		max = _max;
		_nrLeft = Mathf.Abs(max - min) + 1;
	}
	public Randomizer(NumberRange range){
		min = range.min;
		max = range.max;
		_nrLeft = Mathf.Abs(max - min) + 1;
	}
	
	public int minimum{
		get{
			return min;
		}
	}
	
	public int maximum{
		get{
			return max;
		}
	}
	
	public int nrLeft{
		get{
			return _nrLeft;
		}
	}
	
	public int lastNumber{
		get{
			return _lastNumber;
		}
	}
	
	
	/// <summary>
	/// Redraws until the value is not in asked, then records it; the exception fires once all
	/// Abs(max-min)+1 values are used.
	/// </summary>
	public int getRandom(){
		if(_nrLeft>0){
			int buffer = randomNr(min, max);
			buffer = checkIfRandom(buffer, asked);
			asked.Add(buffer);
			_lastNumber = buffer;
			_nrLeft--;
			return buffer;
		}else{
			throw new Exception("You have generated all numbers between min and max, call reset if you want to begin again.(" + min +"," + max +")");
		}
	}
	/// <summary>
	/// With dontCheck true, repeats are allowed, exhaustion is ignored, and asked and _nrLeft stay
	/// untouched.
	/// </summary>
	public int getRandom(bool dontCheck){
		if(_nrLeft>0 || dontCheck){
			int buffer = randomNr(min, max);
			if(!dontCheck){
				buffer = checkIfRandom(buffer, asked);
				asked.Add(buffer);
				_nrLeft--;
			}
			_lastNumber = buffer;
			return buffer;
		}else{
			throw new Exception("You have generated all numbers between min and max, call reset if you want to begin again.");
		}
	}
	public int getSemi(){
		int buffer = randomNr(min, max);
		if(_lastNumber != -999999 && min != max){
			while(buffer == _lastNumber){
				buffer = randomNr(min, max);
			}
		}
		
		_lastNumber = buffer;
		return buffer;
	}
	
	public void reset(){
		asked = new ArrayList();
		_nrLeft = Mathf.Abs(max - min) + 1;
	}
	
	private int checkIfRandom(int toCheck, ArrayList array){
		if(array.Count==0){
			return toCheck;
		}else{
			
			while(array.LastIndexOf(toCheck) != -1){
				toCheck = randomNr(min, max);
			}
			return toCheck;
		}
		
	}
	

	/// <summary>
	/// Scales Random.value, which lies in [0,1], onto the span and rounds: with (1,8) and 0.3,
	/// 7*0.3+1 = 3.1 becomes 3.
	/// </summary>
	protected int randomNr(int Lowerbound, int Upperbound)
{
		float difference, CalculatedNumber;

		difference = Upperbound - Lowerbound;
		CalculatedNumber = (difference * UnityEngine.Random.value) + Lowerbound;
		CalculatedNumber = Mathf.Round(CalculatedNumber);

		return (int)CalculatedNumber;

}
	
	
	/// <summary>
	/// Truncates or zero-pads the decimal part to decimals digits and joins it to the integer part:
	/// 3.14159 with 2 gives 314, and 2.5 with 3 gives 2500.
	/// </summary>
	public static int normalizeFloat(float initialValue, int decimals){
		
		string[] tmp = initialValue.ToString(CultureInfo.InvariantCulture).Split('.');
		int length;
		try{
			length = tmp[1].Length;
		}catch{
			length = 1;
			tmp = new string[]{tmp[0],"0"};
		}
		
		if(length == decimals){
			
			return int.Parse(tmp[0]+tmp[1]);
			
		}else{
			if(length < decimals){
				for(; length < decimals; length++){
					tmp[1] += "0";
				}
			}else{
				length = decimals;
				tmp[1] = tmp[1].Substring(0, length);
			}
			return int.Parse(tmp[0] + tmp[1]);
		}
	}
	
	
}
