/*
 * Listens to progress reports from an EraseProgress component on this object or its children, and
 * sets a public flag once a report exceeds 0.85.
 */
using UnityEngine;

public class Erase : MonoBehaviour
{
    EraseProgress EraseProgress;
    #region >>>Variable<<<
    ScratchCardManager ScratchCardManager;
    #endregion
    #region >>>方法<<<

    private void Start()
    {
        Application.targetFrameRate = 60;
        EraseProgress = GetComponentInChildren<EraseProgress>();
        EraseProgress.OnProgress += OnEraseProgress;
    }
    [HideInInspector]
    public bool CheckFinished;
    public void OnEraseProgress(float progress)
    {
        // The flag only turns on here, so a later lower progress value never clears it.
        if (progress > 0.85)
        {
            CheckFinished = true;
        }
    }

    #endregion
}
