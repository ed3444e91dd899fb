/*
 * Shows a storekeeper answer picked by index, then restores the original speech five seconds
 * later.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class Dialogue : MonoBehaviour {

	public Text StoreKeepSpeech;
	public List<string> StoreKeepTexts ;

	public string _Default;

	public void Awake()
	{
		// Captured once so that DefaultText can put it back.
		_Default = StoreKeepSpeech.text ;
	}

	public void AnswerQuestion(string s)
	{
		StoreKeepSpeech.text = StoreKeepTexts [int.Parse(s)];

		Invoke ("DefaultText", 5);
	}

	void DefaultText()
	{
		StoreKeepSpeech.text = _Default ;
	}
}
