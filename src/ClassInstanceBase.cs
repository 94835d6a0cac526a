/// <summary>
/// 普通类单例基类
/// </summary>
public class ClassInstanceBase<T> where T : new()
{
    static T instance;

    public static T Instance
    {
        get
        {
            // The instance is created on first access through T's parameterless constructor, and
            // that same object is returned afterwards.
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
