// Stand-in for the scratch-card asset's EraseProgress (the asset is not here): the card's rect is a grid
// of 4 by 4 cells; each cell the pointer is over while the left button is held is cleared, and OnProgress
// reports the cleared share (0 to 1) whenever it grows. Written for this project from Erase.cs.
using UnityEngine;

public class EraseProgress : MonoBehaviour
{
    private const int Cells = 4;

    private readonly bool[] cleared = new bool[Cells * Cells];
    private int clearedCount;

    public event System.Action<float> OnProgress;

    void Update()
    {
        if (!Input.GetMouseButton(0))
        {
            return;
        }
        RectTransform rect = GetComponent<RectTransform>();
        Vector3 pointer = Input.mousePosition - rect.position;
        int column = Mathf.FloorToInt((pointer.x / rect.sizeDelta.x + 0.5f) * Cells);
        int row = Mathf.FloorToInt((0.5f - pointer.y / rect.sizeDelta.y) * Cells);
        if (column < 0 || column >= Cells || row < 0 || row >= Cells || cleared[row * Cells + column])
        {
            return;
        }
        cleared[row * Cells + column] = true;
        clearedCount++;
        if (OnProgress != null)
        {
            OnProgress((float)clearedCount / cleared.Length);
        }
    }
}
