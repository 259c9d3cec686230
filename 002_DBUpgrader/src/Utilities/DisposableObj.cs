namespace JalroLin.Utilities
{
    public class DisposableObj
    {
        public DisposableObj()
        {
            // Overrides of Reset run before any derived constructor body has run.
            Reset();
        }

        /// <summary>
        /// reset all the properties, when the object is made
        /// </summary>
        protected virtual void Reset()
        {
        }
    }
}
