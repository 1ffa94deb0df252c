/*
 * Shows a name on a UI text, and writes the text only when the name changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameScore : MonoBehaviour
{
	public Text namee;
	private string _name = string.Empty;

	public void SetName(string name)
	{
		if(!_name.Equals(name))
		{
			namee.text = name;
			_name = name;
		}
	}
}
