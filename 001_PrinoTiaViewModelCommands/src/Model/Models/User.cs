namespace PrinoTia.Model.Models
{
    /// <summary>
    /// The registered user, as the program's API requests identify it.
    /// </summary>
    public class User
    {
        public string AbUserId { get; set; }

        public string Email { get; set; }
    }
}
