/*
 * One call that dismisses the on-screen keyboard.
 */
namespace BelroVio.Services.DismissKeyboard
{
    public interface IDismissKeyboardService
    {
        void DismissKeyboard();
    }
}
