/*
 * Holds the per-company iFood state: the API service in use, a single polling thread, and the
 * flags for whether the restaurant is open and whether it was closed by hand. The setters are
 * plain assignments and can be called in any order. SetarThread is the exception: only the first
 * thread passed in is stored and started, and IsMonitoring reports that from then on.
 */
using System.Threading;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public class ApiIfoodServiceEmpresa
    {
        public virtual ApiIfoodService ApiService { get; private set; }

        public virtual Thread ThreadPooling { get; private set; }

        /// <summary>
        /// This becomes true as soon as a thread is stored, even if that thread has since finished.
        /// </summary>
        public virtual bool IsMonitoring => this.ThreadPooling != null;

        public virtual bool RestauranteAberto { get; private set; }

        public virtual bool FechadoManualmente { get; private set; }
        
        public virtual void SetarThread(Thread threadPooling)
        {
            // Later calls are ignored, so at most one polling thread is ever started per instance.
            if (this.ThreadPooling != null)
            {
                return;
            }

            this.ThreadPooling = threadPooling;
            // A null argument leaves ThreadPooling null, and this call then throws
            // NullReferenceException.
            this.ThreadPooling.Start();
        }
        
        public virtual void SetarRestauranteAberto(bool restauranteAberto)
        {
            this.RestauranteAberto = restauranteAberto;
        }
        
        public virtual void SetarFechadoManualmente(bool fechadoManualmente)
        {
            this.FechadoManualmente = fechadoManualmente;
        }
        
        public virtual void TrocarApiService(ApiIfoodService apiService)
        {
            this.ApiService = apiService;
        }
        
        public ApiIfoodServiceEmpresa(ApiIfoodService apiService)
        {
            this.ApiService = apiService;
        }

        /// <summary>
        /// With this constructor ApiService stays null until TrocarApiService is called.
        /// </summary>
        public ApiIfoodServiceEmpresa()
        {
        }
    }
}
