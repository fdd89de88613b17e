/// <summary>
/// Screen layout class used to pick scroll offsets. Ipad is the same layout as ipad.
/// </summary>
public enum DeviceType {
	iphone4,
	iphone5,
	ipad,
	nexus,
	Ipad = ipad,
}
