// WMP.MediaPlayer names this namespace in a using directive; no type of it is left in the project.
namespace MELSALIO.Controls.MediaPlayer.SDI
{
}
