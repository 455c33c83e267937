/*
 * Plain data record of four integer fields and one string field, with no logic.
 */
using UnityEngine;

public class CloudConfig {

#region data

	public int id;
	public int level;
	public string type;
	public int isOpen;
	public int argX;


#endregion


}
