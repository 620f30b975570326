/*
 * Static helpers for two jobs. The first is reaching child GameObjects by index path, where the
 * named variants throw when the found child's name differs. The second is packing and unpacking
 * integer content codes. A code stores its fields as decimal digits using the CODE_TABLE
 * constants, so each getter divides and takes remainders and each builder adds multiples back.
 * Other managers use these to locate UI parts and to convert between question, answer and stat
 * codes.
 */
using System;
using UnityEngine;

///
/// <type> question-answer-response-ads
/// <week> 1-12
/// <char> monologue-left-right-middle-remake-(others) 
///
/// <index> index of que / ans / res  
///
/// + extra : remake, omake, surprise, ads
/// 
/// split : get **
/// [ type ] _ [ week ] _ [ char ] _ [ index ]
///
public static class WhoAmILib
{
	#region CODE_TABLE
	/// <summary>
	/// Digit layout: type is the ten-millions digit, then two week digits, then char, question
	/// index, answer index and two final digits. For 40123405, getType gives 4, getWeek 1, getCIdx
	/// 2, getQIdx 3, getAIdx 4, getDIdx 5 and getStatCode 401234.
	/// </summary>
	private const int TYPE = 10000000, WEEK = 100000, CHAR = 10000, QUEIDX = 1000, ANSIDX = 100;
	#endregion
    
    #region GET
    
	public static GameObject getDecendent(this GameObject mother, int index)
	{
		// An index past the last child throws a UnityException naming the parent and the index.
		if(index < mother.transform.childCount)
		{
			return mother.transform.GetChild(index).gameObject;
		}
		else { throw new UnityException("ERROR_GET_DECENDENT: " + mother.name + " / " + index); }
	}

	public static GameObject getDecendent(GameObject mother, int[] index_list)
	{
		GameObject res = mother;
		// Walks the path one level at a time, so {5, 0} is child 0 of child 5; an empty path
		// returns mother.
		for(int i=0; i<index_list.Length; i++)
		{
			res = getDecendent(res, index_list[i]);
		}
		return res;
	}

	public static GameObject getProperDecendent(GameObject mother, int index, string name)
	{
		GameObject res = getDecendent(mother, index);
		if(res.name == name)
		{
			return res;
		}
		else
		{
            throw new UnityException("ERROR_GET_PROPER_DECENDENT: expected (" + name + ") / real (" + res.name + ")");
        }
	}

	public static GameObject getProperDecendent(GameObject mother, int[] index_list, string name)
	{
		GameObject res = getDecendent(mother, index_list);
		if(res.name == name)
		{
			return res;
		}
		else
		{
            throw new UnityException("ERROR_GET_PROPER_DECENDENT: expected (" + name + ") / real (" + res.name + ")");
        }
	}

    public static T getDecendentComponent<T>(GameObject mother, int index)
    {
        return getDecendent(mother, index).GetComponent<T>();
    }

    public static T getDecendentComponent<T>(GameObject mother, int[] index)
    {
        return getDecendent(mother, index).GetComponent<T>();
    }

	public static T getProperDecendentComponent<T>(GameObject mother, int index, string name)
	{
		return getProperDecendent(mother, index, name).GetComponent<T>();
	}

	public static T getProperDecendentComponent<T>(GameObject mother, int[] index, string name)
	{
		return getProperDecendent(mother, index, name).GetComponent<T>();
	}

	public static string filterFaceCode(string rawtext)
	{
		// Text starting with "$" keeps only the third $-separated piece: "$x$hello" splits into
		// "", "x" and "hello", and the result is "hello".
		return (rawtext.StartsWith("$"))? rawtext.Split('$')[2] : rawtext;
	}

    #endregion


    #region GET_CODE
    public static int getType(int code) { return code / TYPE; }
    public static int getWeek(int code) { return (code % TYPE) / WEEK; }
    public static int getCIdx(int code) { return (code % WEEK) / CHAR; }
    public static int getQIdx(int code) { return (code % CHAR) / QUEIDX; }
    public static int getAIdx(int code) { return (code % QUEIDX) / ANSIDX; }
    public static int getDIdx(int code) { return (code % ANSIDX); }
    public static int getStatCode(int code) { return (code / ANSIDX); }
    #endregion

    #region GET_WEEK_CODE

    /// <summary>
    /// Builds a type-1 code with only the week set: toMonologue(3) is 10300000.
    /// </summary>
    public static int toMonologue(int week) { return TYPE + week * WEEK; }

    #endregion

    #region GET_CONVERSATION

    public static int toQuestion(int week, int cidx, int qidx) { return 30000000 + week * WEEK + cidx * CHAR + qidx * QUEIDX; }
    public static int toAnswer(int week, int cidx, int qidx, int aidx) { return 40000000 + week * WEEK + cidx * CHAR + qidx * QUEIDX + aidx * ANSIDX; }
    /// <summary>
    /// A response is its answer code plus 1 in the last two digits, so getDIdx of it returns 1.
    /// </summary>
    public static int toResponse(int week, int cidx, int qidx, int aidx) { return toAnswer(week, cidx, qidx, aidx) + 1; }

	public static float getResultFill(int fr, int to, int max, float ratio)
	{
		// Both endpoints are divided by max and clamped to 0..1 before interpolating: fr 30, to
		// 60, max 100 and ratio 0.5 give 0.3 + 0.3 × 0.5 = 0.45.
		float fr_ = Mathf.Clamp((float)fr/max, 0f, 1f);
		float to_ = Mathf.Clamp((float)to/max, 0f, 1f);
		ratio = Mathf.Clamp(ratio, 0f, 1f);
		return fr_ + (to_ - fr_)*ratio;
	}

	/// originaly for pc
	public static int toGoodbye_Stat(int cidx){ return 19700000 + cidx * CHAR; }
	public static int toGoodbye_Final(int cidx){return 19700000 + cidx * CHAR + QUEIDX;}

    #endregion
}
