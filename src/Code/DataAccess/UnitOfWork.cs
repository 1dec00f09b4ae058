/*
 * Owns one database context and hands out a user repository bound to it. Changes made through the
 * repository are committed by Save and released by Dispose, so callers wrap it in using.
 */
using System;

namespace HelloWorld.Code.DataAccess
{
    public class UnitOfWork: IDisposable
    {
        #region Declarations
        protected IRepository<User> UserRepository;

        protected MvcDemoEntities Context;
        #endregion Declarations


        #region Constructor / IDisposable
        private bool _disposed;

        public UnitOfWork()
        {
            Context = new MvcDemoEntities();
            _disposed = false;
        }
        #endregion Constructor / IDisposable


        #region Repositories
        public IRepository<User> GetUserRepository
        {
            // The repository is created on first access and reused afterwards, so every caller
            // works on the same context.
            get { return UserRepository ?? (UserRepository = new Repository<User>(Context)); }
        }
        #endregion Repositories


        #region Methods
        public void Save()
        {
            Context.SaveChanges();
        }
        #endregion Methods


        #region IDisposable
        public void Dispose()
        {
            // The flag makes repeated Dispose calls harmless, because the context is disposed only
            // once.
            if (!_disposed) 
            { 
                Context.Dispose(); 
                _disposed = true; 
            }
            GC.SuppressFinalize(this); 
        }
        #endregion IDisposable
    }
}
