// The room types of a game's tables (the quick seat's tabs ask for types 2 to 5).
public enum RoomType
{
    /// <summary>
    /// Starts at 1. GetRoomTypeName gives an empty name for any value outside 1 to 5.
    /// </summary>
    enRoomType_Smallest = 1,
    enRoomType_Small,
    enRoomType_Medium,
    enRoomType_Large,
    enRoomType_VIP,
}
