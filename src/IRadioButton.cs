/// <summary>
/// One button of a group where a single button is selected (sent by RadioMenuSignal).
/// </summary>
public interface IRadioButton
{
}
