/*
 * Keeps one shared Unity container, built on first use, that maps names to types. Types are
 * registered under a name and later resolved by the same type and name.
 */
using IBusinessRulesRestService;
using IWCBusinessRules;
using Microsoft.Practices.Unity;
using System;


namespace FactoryBusinessRules
{

    public sealed class BusinessRulesFactory
    {

        /// <summary>
        /// Marked volatile so a thread that skips the lock sees a fully built instance.
        /// </summary>
        private static volatile BusinessRulesFactory instance;
        private static object syncRoot = new object();

        //Unity
        IUnityContainer _ioc;

        private BusinessRulesFactory()
        {
            _ioc = new UnityContainer();
            // CreateFactory<IWebApiConfig>("IWCBusiness") therefore resolves to a BusinessRules.
            _ioc.RegisterType<IWebApiConfig, BusinessRules>("IWCBusiness");
        }

        public static BusinessRulesFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        // The second check keeps two threads that both saw null from each building
                        // a container.
                        if (instance == null)
                            instance = new BusinessRulesFactory();
                    }
                }

                return instance;
            }
        }


        //USAR UNITY
        public TStorage CreateFactory<TStorage>(string storageName)
        {
            return _ioc.Resolve<TStorage>(storageName);
        }

        //USAR UNITY
        public void RegisterStorage(Type typeStorage, string nameStorage)
        {
            try
            {
                _ioc.RegisterType(typeStorage, nameStorage);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //USAR UNITY
        public object CreateStorage(Type type, string storageName)
        {
            // Type and storageName must match an earlier RegisterStorage call.
            return _ioc.Resolve(type, storageName);
        }
    }
}
