/*
 * Holds one process-wide Autofac container: SetDependencyResolver stores it, Current returns it,
 * and Current stays null until the first call to SetDependencyResolver.
 */
namespace CupMaster.Commons.Services
{
	using Autofac;

    public static class DependencyResolver
    {
        private static IContainer instance;

        public static void SetDependencyResolver(IContainer dependencyResolver)
        {
            instance = dependencyResolver;
        }

        public static IContainer Current
        {
            get { return instance; }
        }
    }
}
