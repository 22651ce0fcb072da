// The namespace FrmMain.cs names in a using directive; nothing of it is used.
namespace AveTools
{
}
