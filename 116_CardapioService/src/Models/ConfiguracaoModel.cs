/*
 * Holds the service settings. The defaults are the local IP, the first template and footer
 * options, and both image flags on; the settings count as valid only once IdEmitente holds
 * non-blank text.
 */
using System;
using System.Linq;

namespace CardapioService.Models
{
    public class ConfiguracaoModel
    {
        private readonly String _porta = "12228";

        public ConfiguracaoModel()
        {
            IpServidor = "127.0.0.1";
            Template = new TemplateModel(TemplateModel.Opcoes().First());
            Rodape = new RodapeModel(RodapeModel.Opcoes().First());
            VisualizarImagemCardapios = true;
            VisualizarImagemProdutos = true;
        }

        public String EnderecoServidor => $"http://{IpServidor}:{_porta}";
        public String IpServidor { get; set; }

        public TemplateModel Template { get; set; }
        public RodapeModel Rodape { get; set; }
        
        public String IdEmitente { get; set; }
        public Boolean VisualizarImagemCardapios { get; set; }
        public Boolean VisualizarImagemProdutos { get; set; }
        public Boolean Valido => !String.IsNullOrWhiteSpace(IdEmitente);
    }
}
