/*
 * Generic base that gives repositories create, delete, update and query helpers over the shared
 * RealmManager.Instance, with each write wrapped in its own Realm write transaction. Failures are
 * handled differently: CreateItem lets exceptions escape, DeleteItem returns false, and both
 * update methods wrap the error in InvalidOperationException.
 */
using Realms;

namespace PrayerJourney.Services
{
    public class RealmDbService<T> where T : IRealmObject
    {
        protected virtual T CreateItem(T item)
        {
            RealmManager.Instance.Write(() =>
            {
                RealmManager.Instance.Add(item);
            });
            return item;
        }

        protected virtual bool DeleteItem(T item)
        {
            try
            {
                RealmManager.Instance.Write(() =>
                {
                    RealmManager.Instance.Remove(item);
                });
                return true;
            }
            catch (Exception ex)
            {

                return false;
            }
        }

        protected virtual bool UpdateItem(T item)
        {
            try
            {
                RealmManager.Instance.Write(() =>
                {
                    // The true argument makes Add replace an existing object with the same primary
                    // key instead of failing on the duplicate.
                    RealmManager.Instance.Add(item, true);
                });

                return true;
            }
            catch (Exception ex)
            {

                throw new InvalidOperationException("Failed to update item.", ex);
            }
        }

        protected virtual void UpdateItems(IEnumerable<T> items, Action<T> updateAction)
        {
            try
            {
                RealmManager.Instance.Write(() =>
                {
                    // Every updateAction call runs inside one transaction, so all changes commit
                    // together, and an exception from any item rolls back the whole batch.
                    foreach (var item in items)
                    {
                        updateAction(item);
                    }
                });
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Failed to update items in bulk.", ex);
            }
        }

        protected virtual IQueryable<T> ReadAllItems()
        {
            // All<T> returns a live, lazily evaluated query, so callers' Where and FirstOrDefault
            // run against the Realm and see later writes.
            return RealmManager.Instance.All<T>();
        }
    }
}
