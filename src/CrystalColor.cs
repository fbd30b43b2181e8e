/// <summary>
/// Crystal colours; the value is also the index of the icon in cGUI.Crystals.
/// </summary>
public enum CrystalColor {
    Blue, Green, Orange, Purple, Red, Yellow, Silver
}
