// The project's own namespaces that files import but that hold nothing in this copy of the code
// (MenuManager.cs, MenuHud.cs, EmblemLoader.cs): declared empty so the imports compile.
namespace ZennoTix.Audio { }
namespace ZennoTix.Social { }
namespace ElmeNex.HeadSoccer.Social.Identity { }
namespace ProgressionDesignNavigation { }
namespace RFM.Enums.Team { }
