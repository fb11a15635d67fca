/*
 * Immutable record of a product's description, directory and hash, created only through Criar and
 * exposed read-only.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.RegistroSistema.Models
{
    public class Produto
    {
        private readonly String _descricao;
        private readonly String _diretorio;
        private readonly String _hash;

        private Produto(String descricao, String diretorio, String hash)
        {
            _descricao = descricao;
            _diretorio = diretorio;
            _hash = hash;
        }

        public String Descricao
        {
            get { return _descricao; }
        }

        public String Diretorio
        {
            get { return _diretorio; }
        }

        public String Hash
        {
            get { return _hash; }
        }

        /// <summary>
        /// Performs no validation, so null or empty values are stored as given.
        /// </summary>
        public static Produto Criar(String descricao, String diretorio, String hash)
        {
            return new Produto(descricao, diretorio, hash);
        }
    }
}
