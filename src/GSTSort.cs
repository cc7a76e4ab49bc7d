/// <summary>
/// Five sort orders, from Best as 0 to AverageDragons as 4.
/// </summary>
public enum GSTSort {
    Best,
    Total,
    CumulBestDragons,
    Average,
    AverageDragons
}
