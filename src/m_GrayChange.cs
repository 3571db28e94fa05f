using UnityEngine;

/// <summary>
/// 畫面灰階：戰敗時由 0 漸變到 1。
/// </summary>
public class m_GrayChange : MonoBehaviour
{
    [Range(0, 1)]
    public float grayScaleAmount;
}
