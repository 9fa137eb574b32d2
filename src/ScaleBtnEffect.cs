/// <summary>
/// The same pulse as ButtonEffect, on an item that can be dragged.
/// </summary>
public class ScaleBtnEffect : ButtonEffect {
}
