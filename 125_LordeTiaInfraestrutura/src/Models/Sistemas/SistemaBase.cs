/*
 * Common base for every installable system. Subclasses override the descriptive properties and the
 * three abstract operations, while the helpers they call come from ProcessoInstalacao. The
 * visibility properties tell the screen which options to show, and Instalado asks the registry
 * service whether an entry exists under Descricao.
 */
using System.Linq.Expressions;
using System.Windows;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Services.Tarefas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Infraestrutura.Models.Sistemas
{
    public abstract class SistemaBase : ProcessoInstalacao
    {
        public abstract void Instalar();

        public abstract void Atualizar();

        public abstract void Remover();

        public virtual Visibility MostrarIniciarComWindows { get; set; } = Visibility.Collapsed;

        public virtual Visibility MostrarDadosEcf { get; set; } = Visibility.Collapsed;

        public virtual Visibility MostrarDadosSat { get; set; } = Visibility.Collapsed;

        public virtual Visibility MostrarDadosMfe { get; set; } = Visibility.Collapsed;

        protected SistemaBase(IEventosDeInstalacaoService eventosDeInstalacaoService, IArquivoService arquivoService, IRegistroWindowsService registroWindowsService) : base(eventosDeInstalacaoService, arquivoService, registroWindowsService)
        {
            
        }

        /// <summary>
        /// True when the registry lookup by Descricao returns data. InvalidOperationException
        /// counts as not installed, and any other exception reaches the caller.
        /// </summary>
        public bool Instalado
        {
            get
            {
                try
                {
                                    var dados = RegistroWindowsService.RetornarDadosSistemaSemValidacao(Descricao);
                                    return dados != null;
                }
                catch (InvalidOperationException)
                {
                    return false;
                }
            }
        }

        public bool Selecionado
        {
            get => GetProperty(() => Selecionado);
            set => SetProperty(() => Selecionado, value);
        }

        public bool CriarAtalho { get; set; }

        public bool IniciarComWindows { get; set; }

        /// <summary>
        /// This int is handed to the install helpers by value, so those calls cannot change it
        /// through that argument.
        /// </summary>
        public int ProgressoInstalacao { get; set; }

        /// <summary>
        /// Subclasses override it with fixed text. It keys the registry lookups and, through
        /// DescricaoTela, the display name.
        /// </summary>
        public virtual string Descricao { get; protected set; }

        /// <summary>
        /// Display name shown to the user, e.g. "Servidor G6" becomes "Servidor ZenriZo"; a null
        /// Descricao becomes empty instead of throwing.
        /// </summary>
        public virtual string DescricaoTela => HelperString.ToStringEmptyWhenNull(Descricao).Replace("G6", "ZenriZo");

        public virtual string NomeArquivoConfiguracao { get; protected set; }

        public virtual string DiretorioSistema { get; protected set; }

        public virtual string NomeExecutavel { get; protected set; }

        public virtual string NomeArquivoInstalacao { get; protected set; }

        public virtual int TamanhoInstalado { get; protected set; }

        public virtual string Icone { get; protected set; }

        /// <summary>
        /// Without an override this is default(Visibility), which is Visible. Sincronizador
        /// overrides it to Collapsed.
        /// </summary>
        public virtual Visibility MostrarNaLista { get; set; }
    }
}
