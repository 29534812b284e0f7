/*
 * Contract for a progress dialog: show or hide it, set title and text, report progress.
 */
namespace dradevex {

public interface IProgressDlg {
void show();
void hide();
void setTitel(string str);
void setText1(string str);
void setProgress(int progress_value, int max_progress_value);
}
}
