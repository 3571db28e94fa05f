/*
 * Serializable settings for one effect: the prefab, its time in seconds, and its sorting layer and
 * order, plus editor foldout states and transform values.
 */
using UnityEngine;



[System.Serializable]
public class EffectData
{
	public float	m_fTimeSec		= 0;								//effect time
	public GameObject m_goEffect		= null;
	public int		m_SortingLayerID	= 0;
	public int		m_SortingOrder		= 0;



	//editor
	public bool		m_bFoldoutOpen = true;
	public bool		m_bTransformFoldout = true;
	public Vector3	m_goPos				= new Vector3(0.0f,0.0f,0.0f);
	public Vector3	m_goRotation		= new Vector3(0.0f,0.0f,0.0f);
	public Vector3	m_goScale			= new Vector3(1.0f,1.0f,1.0f);
	public bool		m_bSortingFoldout	= true;


}
