/// <summary>
/// ステージ7の時計の鍵（トグル式）
/// </summary>
public class St07_Input_02 : Gimmic_ToggleObject
{
}
