/*
 * Gives each MonoBehaviour type T one instance that is found or created on first use and survives
 * scene loads; Instance searches the scene first and builds a new GameObject only when none
 * exists. Each Singleton<X> has its own static cache, lock and quitting flag. OnApplicationQuit
 * stops later creation, and OnDestroy clears the cache.
 */
using UnityEngine;

	public class Singleton<T> : MonoBehaviour 
		where T : MonoBehaviour {
		
		static T _instance;
        static object _lock = new object();
        static bool applicationIsQuitting = false;
		/// <summary>
		/// Reports whether an instance exists without creating one, unlike Instance.
		/// </summary>
		public  static bool IsInstanceValid { get {
			lock( _lock)
			{
				return _instance != null || FindObjectOfType(typeof(T))!=null;
			}
			
		}}
		
		public static T Instance {
			get {
                if (applicationIsQuitting)
                {
                    Debug.Log("<color=red>[Singleton] Instance '" + typeof(T) + "' already destroyed on application quit. Won't create again - returning null.</color>");
                    return null;
                }			
				lock ( _lock){
					if( _instance == null)
					{
						_instance = FindObjectOfType(typeof(T)) as T;
                        Object[] t2 = FindObjectsOfType(typeof(T));
                        
						// If the scene holds several copies, the first one found is cached and
						// returned, and nothing is built.
						if ( t2.Length > 1)
						{
                            return _instance;
						}
						
						if (_instance == null)
						{
							GameObject obj_;
							if (typeof(T) == typeof(Blackboard))
							{
								obj_ = Instantiate(Resources.Load("Prefabs/Blackboard")) as GameObject;
                                Singleton<SingletonInAppManager>.Instance.InitializeInapps();
                                Singleton<SingletonVideoAdsManager>.Instance.InitializeAds();
								
							}
							else
							{
								obj_ = new GameObject();
								obj_.AddComponent<T>();
							}
							
							_instance = obj_.GetComponent<T>();
						
                            obj_.name =  "(singleton) " + typeof(T).ToString() ;
							
							DontDestroyOnLoad(obj_);
						}
					}
				
					return _instance;
				}
					
				
			}	
		}
	    void OnApplicationQuit ()
	    {
	        applicationIsQuitting = true;
	    }
	    public void OnDestroy ()
	    {
	        // Only the cached object clears the cache, so destroying a duplicate leaves it in
	        // place.
	        if (_instance == this)
	            _instance = null;
	    }
	}
