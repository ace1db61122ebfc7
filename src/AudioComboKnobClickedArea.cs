namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// Where a knob mouse press landed: on the PART_KnobSlider part or elsewhere on the control.
    /// </summary>
    public enum AudioComboKnobClickedArea
    {
        EntireControl,
        KnobSlider
    }

    public delegate void AudioComboMouseButtonEventHandler(object sender, AudioComboMouseButtonEventArgs e);
}
