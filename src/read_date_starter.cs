using UnityEngine;

/// <summary>
/// Level side of the release switch: read_date's flag, read from the saved dev_rel key when the
/// level starts.
/// </summary>
public class read_date_starter : read_date
{
}
