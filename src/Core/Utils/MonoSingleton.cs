namespace Core.Utils
{
	public abstract class MonoSingleton<T> : BaseBehaviour where T : MonoSingleton<T>
	{
		public static T Instance { get; private set; }

		protected override void Awake()
		{
			base.Awake();
			Instance = (T)this;
		}

		protected override void Start()
		{
			base.Start();
			Init();
		}

		protected abstract void Init();
	}
}
