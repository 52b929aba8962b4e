

namespace Game.Tests
{
}
