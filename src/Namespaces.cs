// Game namespaces that the code imports with `using` and from which it uses no type.

namespace Framework.AB { }

namespace Telrorex.DataType { }

namespace Telrorex.Debug { }

namespace Telrorex.GameSetting { }

namespace Telrorex.StoryProgression { }
