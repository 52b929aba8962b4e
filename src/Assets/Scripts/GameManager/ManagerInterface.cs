/// <summary>
/// 管理器接口: GameManager统一初始化和释放
/// </summary>
public interface ManagerInterface
{
    void Initialize();

    void Dispose();
}
