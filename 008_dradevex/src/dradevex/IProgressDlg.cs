namespace dradevex {

public interface IProgressDlg {
void show();
void hide();
void setTitel(System.String str);
void setText1(System.String str);
/// <summary>
/// Progress is reported as a value against a maximum, not as a percentage.
/// </summary>
void setProgress(System.Int32 progress_value , System.Int32 max_progress_value);
}
}
