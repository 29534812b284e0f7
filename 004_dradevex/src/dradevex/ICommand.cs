namespace dradevex
{
    //an abstract command which know who to execute and how to undo the operation
    public interface ICommand
    {
        void Execute();
    }
}
