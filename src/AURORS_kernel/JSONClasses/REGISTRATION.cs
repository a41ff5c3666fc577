/*
 * One registration's fields, plus a MESSAGE that can carry a typed status text.
 */
namespace AURORS_kernel.JSONClasses
{
    public class REGISTRATION
    {
        public string nick;
        public string login;
        public string password;
        public string firstName;
        public string lastName;
        public MESSAGE message;
    }
}
