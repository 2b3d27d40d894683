/*
 * Pairs a purchase kind with an untyped value. Readers cast SureBuyEntityValue according to
 * SureBuyEntityType.
 */
using UnityEngine;


public class WantToBuyEntity 
{
	public eSureBuyEntityType SureBuyEntityType = eSureBuyEntityType.None;
	public object SureBuyEntityValue;
	
	public WantToBuyEntity(eSureBuyEntityType _eSureBuyEntityType,object _SureBuyEntityValue)
	{
		SureBuyEntityType = _eSureBuyEntityType;
		SureBuyEntityValue = _SureBuyEntityValue;
	}
}
