/// <summary>
/// Player action states; Stop is first, so it is the default value.
/// </summary>
public enum eMobileActionState
    {
      Stop,
      Run,
      Slide,
      Magic,
}
